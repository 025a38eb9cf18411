// HolidayChecker: tells Japan's national holidays (国民の祝日), substitute holidays (振替休日) and
// national rest days (国民の休日) by the Holidays Act, computed for any date from 1980 to 2099 (the range
// of the equinox formula). Written for this program from its callers (date_objects.cs).
using System;

public static class HolidayChecker
{
    public class HolidayInfo
    {
        public enum HOLIDAY { WEEKDAY, SYUKUJITSU, C_HOLIDAY }
        public HOLIDAY holiday;
    }

    // A national rest day is counted with the holidays; a substitute holiday is C_HOLIDAY.
    public static HolidayInfo Holiday(DateTime day)
    {
        day = day.Date;
        var info = new HolidayInfo();
        if (is_syukujitsu(day))
            info.holiday = HolidayInfo.HOLIDAY.SYUKUJITSU;
        else if (is_substitute(day))
            info.holiday = HolidayInfo.HOLIDAY.C_HOLIDAY;
        else if (day.Year >= 1986 && is_syukujitsu(day.AddDays(-1)) && is_syukujitsu(day.AddDays(1)))
            info.holiday = HolidayInfo.HOLIDAY.SYUKUJITSU;
        return info;
    }

    // Holidays set by their own laws; 2020 and 2021 moved Marine, Sports and Mountain Day for the Olympics.
    static readonly DateTime[] special = {
        new DateTime(1989, 2, 24), new DateTime(1990, 11, 12), new DateTime(1993, 6, 9), new DateTime(2019, 5, 1),
        new DateTime(2019, 10, 22), new DateTime(2020, 7, 23), new DateTime(2020, 7, 24), new DateTime(2020, 8, 10),
        new DateTime(2021, 7, 22), new DateTime(2021, 7, 23), new DateTime(2021, 8, 8) };

    static bool is_syukujitsu(DateTime d)
    {
        int y = d.Year, n = d.Day;
        int monday = d.DayOfWeek == DayOfWeek.Monday ? (n - 1) / 7 + 1 : 0; // 2 = the month's second Monday
        bool olympic = y == 2020 || y == 2021;
        if (Array.IndexOf(special, d) >= 0)
            return true;
        switch (d.Month)
        {
            case 1: return n == 1 || (y < 2000 ? n == 15 : monday == 2);
            case 2: return n == 11 || (n == 23 && y >= 2020);
            case 3: return n == equinox(y, 20.8431);
            case 4: return n == 29;
            case 5: return n == 3 || n == 5 || (n == 4 && y >= 2007);
            case 7: return y >= 2003 ? monday == 3 && !olympic : n == 20 && y >= 1996;
            case 8: return n == 11 && y >= 2016 && !olympic;
            case 9: return n == equinox(y, 23.2488) || (y >= 2003 ? monday == 3 : n == 15);
            case 10: return y >= 2000 ? monday == 2 && !olympic : n == 10;
            case 11: return n == 3 || n == 23;
            case 12: return n == 23 && y >= 1989 && y <= 2018;
        }
        return false;
    }

    // Day of March (20.8431) or September (23.2488) of the equinox day.
    static int equinox(int y, double b)
    {
        return (int)(b + 0.242194 * (y - 1980)) - (y - 1980) / 4;
    }

    // The first day that is no holiday after a holiday on Sunday; before 2007 only the Monday.
    static bool is_substitute(DateTime d)
    {
        DateTime p = d.AddDays(-1);
        while (is_syukujitsu(p) && p.DayOfWeek != DayOfWeek.Sunday && d.Year >= 2007)
            p = p.AddDays(-1);
        return p.DayOfWeek == DayOfWeek.Sunday && is_syukujitsu(p);
    }
}
