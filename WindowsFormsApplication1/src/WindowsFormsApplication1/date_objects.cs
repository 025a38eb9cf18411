/*
 * Keeps the date groups that make up a schedule period: three anchor entries (StartDate,
 * FinishDate, StartDisplayDate), built-in groups for the period, each weekday and two
 * HolidayChecker holiday kinds, plus user rows. initialize takes the next calendar month as the
 * period and calls make_date_objects to build the lists; a later call with replace set refills the
 * same named entries and refreshes schedules. User rows are addressed by their position among
 * non-predefined members. Each edit ends by sending the names of active groups to the date
 * aggregates held by singleA.
 */
using System;
using System.Resources;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Forms;
using System.Globalization;
using System.Linq;
using System.Threading;
using Syncfusion.XlsIO;
using Syncfusion.Windows.Forms.Grid;
using Newtonsoft.Json;
using ExtensionMethods;
using static HolidayChecker;

namespace WindowsFormsApplication1
{
    [Serializable]
    public class date_objects : BaseClass
    {
	public int days;
	public int target_year;
	public int target_month;
	public List<date_object> members;
	/// <summary>
	/// Maps a position among non-predefined members to its index in members. With [P, P, U, P, U]
	/// (P predefined, U user), index 1 returns 4. An index at or past the number of user rows
	/// throws FormatException.
	/// </summary>
	public int get_not_predefined_index(int index)
	{
	    int u = 0;
	    for (int d = 0; d < members.Count; d++)
	    {
		if (!members[d].predefined)
		{
		    if (u == index)
		    {
			return d;
		    }
		    u++;
		}
	    }
	    throw new FormatException("get_not_predefined_inex"); 
	}
	public void delete(singleA SingleA, SortedSet<int> rows)
	{
	    // Rows are one-based grid rows, hence i - 1. Removing from the highest row down keeps the
	    // user index of each row still to be removed unchanged.
	    foreach (int i in rows.Reverse())
	    {
		members.RemoveAt(get_not_predefined_index(i - 1));
	    }
	    propagation_of_date_objects(SingleA);
	}
	public void move(singleA SingleA, int to, int from, int counts)
	{
	    // Positions count user rows, not members indices. The block is reversed so that inserting
	    // each item at one fixed point rebuilds its original order; the old copies are removed
	    // afterwards.
	    var list = new List<date_object>();
	    for (int c = 0; c < counts; c++)
	    {
		date_object Sa = members[get_not_predefined_index(from + c)];
		list.Add(Sa);
	    }
	    list.Reverse();
	    if (to > from)
	    {
		// Moving down inserts after user row to + counts - 1, leaving the originals at from. With
		// user rows [A,B,C,D], from 0, counts 1, to 2: inserting after C gives [A,B,C,A,D], and
		// removing user row 0 gives [B,C,A,D].
		to += counts;
		foreach (date_object s in list)
		{
		    members.Insert(get_not_predefined_index(to - 1) + 1, s);
		}
		for (int i = 0; i < counts; i++)
		{
		    members.RemoveAt(get_not_predefined_index(from));
		}
	    }
	    else
	    {
		// Moving up inserts before user row to, which pushes the originals down by counts, so they
		// are removed at from + counts. With [A,B,C,D], from 2, counts 1, to 0: [C,A,B,C,D], then
		// removing user row 3 gives [C,A,B,D].
		foreach (date_object s in list)
		{
		    members.Insert(get_not_predefined_index(to), s);
		}
		for (int i = 0; i < counts; i++)
		{
		    members.RemoveAt(get_not_predefined_index(from + counts));
		}
	    }
	    propagation_of_date_objects(SingleA);
	}
	public DateTime get_next_month(DateTime s)
	{
	    // Returns the first day of the next month; December rolls over to January of the next
	    // year, and the day of s is dropped.
	    if (s.Month == 12)
	    {
		return new DateTime(s.Year + 1, 1, 1);
	    }
	    return new DateTime(s.Year, s.Month + 1, 1);
	}
	public DateTime get_prev_month(DateTime s)
	{
	    if (s.Month == 1)
	    {
		return new DateTime(s.Year - 1, 12, 1);
	    }
	    return new DateTime(s.Year, s.Month - 1, 1);
	}
	/// <summary>
	/// Stores the given list itself in the first member with that name. No member is added when
	/// none matches, and false is returned.
	/// </summary>
	public bool replace_datetime_by_name(string c, List<DateTime> dates)
	{
	    for (int i = 0; i < members.Count; i++)
	    {
		if (members[i].name == c)
		{
		    members[i].dates = dates;
		    return true;
		}
	    }
	    return false;
	}
	void propagation_of_date_objects(singleA SingleA)
	{
	    var sc = new StringCollection();
	    get_active_day_collections(sc); 
	    SingleA.get_date_aggregates().update_dates(sc);
	}
	public void replace_date_object_by_index(singleA SingleA, int index, string c,
						 List<DateTime> dates, bool use)
	{
	    // num counts user rows seen; when the index-th exists it is overwritten in place and keeps
	    // its name.
	    int num = 0;
	    for (int i = 0; i < members.Count; i++)
	    {
		if (members[i].predefined == false)
		{
		    if (num == index)
		    {
			members[i].dates = dates;
			members[i].use = use;
			members[i].def_name = c;
			members[i].predefined = false; 
			propagation_of_date_objects(SingleA);
			return;
		    }
		    num++;
		}
	    }
	    // Here num equals the number of user rows, so empty (non-predefined) rows are appended
	    // until user row index exists, and the last is filled. With 3 user rows and index 5, three
	    // rows are added.
	    for (; num <= index; num++)
	    {
		members.Add(new date_object());
	    }
	    members[members.Count - 1].dates = dates;
	    members[members.Count - 1].use = use;
	    members[members.Count - 1].def_name = c;
	    members[members.Count - 1].predefined = false; 
	    propagation_of_date_objects(SingleA);
	}
	public void replace_date_object_by_def_name(singleA SingleA, string c,
						    List<DateTime> dates, bool use)
	{
	    // Matches def_name whether or not the row is in use; with no match a new user row named
	    // DayDef is appended.
	    for (int i = 0; i < members.Count; i++)
	    {
		if (members[i].def_name == c)
		{
		    members[i].dates = dates;
		    members[i].use = use;
		    propagation_of_date_objects(SingleA);
		    return;
		}
	    }
	    members.Add(new date_object("DayDef", dates, c, false, use));
	    propagation_of_date_objects(SingleA);
	}

	public date_object get_date_object_by_name(string c)
	{
	    for (int i = 0; i < members.Count; i++)
	    {
		if (members[i].name == c)
		{
		    return members[i];
		}
	    }
	    return null; 
	}

	public date_object get_date_object_by_only_def_name(string c)
	{
	    for (int i = 0; i < members.Count; i++)
	    {
		if (members[i].use && members[i].def_name == c)
		{
		    return members[i];
		}
	    }
	    return null;
	}

	public int get_date_num(string n)
	{
	    // Whole days from the StartDisplayDate entry to the parsed date: the display start gives
	    // 0, a date seven days later gives 7. Parsing follows the current culture.
	    var n_date = DateTime.Parse(n);
	    var start = get_datetime("StartDisplayDate");
	    return (n_date - start).Days;
	}

	public DateTime get_datetime(string n)
	{
	    // Throws InvalidOperationException when no member has the name, whereas
	    // get_date_object_by_name returns null.
	    foreach (var d in members)
	    {
		if (d.name == n)
		{
		    return d.dates[0];
		}
	    }
	    throw new InvalidOperationException("get_date_time");
	}
	public List<date_object> get_predefined_date_objects()
	{
	    var z = new List<date_object>();
	    foreach (var o in members)
	    {
		// Keeps predefined members other than the three anchors, such as weekday, AllDays and
		// holiday groups.
		if (!(o.name == "StartDate" || o.name == "StartDisplayDate" ||
		      o.name == "FinishDate" || o.predefined == false))
		{
		    z.Add(o);
		}
	    }
	    return z; 
	}
	public string draw_start_xml()
	{
	    string output = "";
	    foreach (var c in members)
	    {
		// The StartDate element is filled from the StartDisplayDate entry.
		if (c.name == "StartDisplayDate")
		{
		    output += "<StartDate>";
		    output += c.draw_xml();
		    output += "</StartDate>\r\n";
		}
	    }
	    return output; 
	}
	public string draw_end_xml()
	{
	    string output = "";
	    foreach (var c in members)
	    {
		if (c.name == "FinishDate")
		{
		    output += "<EndDate>";
		    output += c.draw_xml();
		    output += "</EndDate>\r\n";
		}
	    }
	    return output;
	}
	public void make_date_objects(singleA SingleA, ResourceManager rm,
				  DateTime StartDate, DateTime FinishDate,
				  DateTime StartDisplayDate, bool replace)
	{
	    var tlist = new List<DateTime>();
	    var slist = new List<DateTime>();
	    var mlist = new List<DateTime>();
	    var tulist = new List<DateTime>();
	    var wlist = new List<DateTime>();
	    var thlist = new List<DateTime>();
	    var flist = new List<DateTime>();
	    var satlist = new List<DateTime>();
	    var alldays = new List<DateTime>();
	    var holidays = new List<DateTime>();
	    var sholidays = new List<DateTime>();
	    bool japanese = false;
	    // The holiday lists are filled only when the current UI culture's display name contains
	    // this text.
	    if (Thread.CurrentThread.CurrentUICulture.DisplayName.Contains("日本語"))
	    {
		japanese = true;
	    }
	    tlist.Clear();
	    slist.Clear();
	    mlist.Clear();
	    tulist.Clear();
	    wlist.Clear();
	    thlist.Clear();
	    flist.Clear();
	    satlist.Clear();
	    var day = StartDate;
	    // ThisMonth spans StartDate to FinishDate; the other lists start at StartDisplayDate and
	    // so include the lead-in days.
	    for (; day <= FinishDate; day = day.AddDays(1))
	    {
		tlist.Add(day);
	    }
	    day = StartDisplayDate;
	    for (; day <= FinishDate; day = day.AddDays(1))
	    {
		alldays.Add(day);
		if (day >= StartDisplayDate && day <= FinishDate)
		{
		    switch (day.DayOfWeek)
		    {
			case DayOfWeek.Sunday:
			    {
				slist.Add(day);
				break;
			    }
			case DayOfWeek.Monday:
			    {
				mlist.Add(day);
				break;
			    }
			case DayOfWeek.Tuesday:
			    {
				tulist.Add(day);
				break;
			    }
			case DayOfWeek.Wednesday:
			    {
				wlist.Add(day);
				break;
			    }
			case DayOfWeek.Thursday:
			    {
				thlist.Add(day);
				break;
			    }
			case DayOfWeek.Friday:
			    {
				flist.Add(day);
				break;
			    }
			case DayOfWeek.Saturday:
			    {
				satlist.Add(day);
				break;
			    }
		    }
		}
		var info = HolidayChecker.Holiday(day);
		if (japanese && info.holiday == HolidayInfo.HOLIDAY.SYUKUJITSU)
		{
		    holidays.Add(day);
		}
		if (japanese && info.holiday == HolidayInfo.HOLIDAY.C_HOLIDAY)
		{
		    sholidays.Add(day);
		}
	    }
	    // days is read from the stored anchor entries, not from the arguments, so those entries
	    // must already be in members.
	    days = get_active_days();
	    target_year = StartDate.Year;
	    target_month = StartDate.Month;
	    // With replace set, existing groups get new lists and keep their def_names and flags.
	    // Schedules and task schedules are refreshed before the date aggregates get the active
	    // names.
	    if (replace)
	    {
		replace_datetime_by_name("ThisMonth", tlist);
		replace_datetime_by_name("SUN", slist);
		replace_datetime_by_name("MON", mlist);
		replace_datetime_by_name("TUE", tulist);
		replace_datetime_by_name("WED", wlist);
		replace_datetime_by_name("THU", thlist);
		replace_datetime_by_name("FRI", flist);
		replace_datetime_by_name("SAT", satlist);
		replace_datetime_by_name("AllDays", alldays);
		if (japanese)
		{
		    replace_datetime_by_name("HOLIDAYS", holidays);
		    replace_datetime_by_name("SHOLIDAYS", sholidays);
		}
		SingleA.get_schedules().update(SingleA);
		SingleA.get_task_schedules().update(SingleA);
		var sc = new StringCollection();
		get_active_day_collections(sc); 
		SingleA.get_date_aggregates().update_dates(sc);
	    }
	    else
	    {
		members.Add(new date_object("ThisMonth", tlist, rm.GetString("String1thismonth"), true));
		members.Add(new date_object("SUN", slist, rm.GetString("String1Sun"), true));
		members.Add(new date_object("MON", mlist, rm.GetString("String1Mon"), true));
		members.Add(new date_object("TUE", tulist, rm.GetString("String1Tue"), true));
		members.Add(new date_object("WED", wlist, rm.GetString("String1Wed"), true));
		members.Add(new date_object("THU", thlist, rm.GetString("String1Thu"), true));
		members.Add(new date_object("FRI", flist, rm.GetString("String1Fri"), true));
		members.Add(new date_object("SAT", satlist, rm.GetString("String1Sat"), true));
		members.Add(new date_object("AllDays", alldays, rm.GetString("alldays"), true));
		if (japanese)
		{
		    members.Add(new date_object("HOLIDAYS", holidays, rm.GetString("holidays"), true));
		    members.Add(new date_object("SHOLIDAYS", sholidays, rm.GetString("sholidays"), true));

		}
		else
		{
		    // Here both lists are empty and are added as non-predefined DateDef rows, so they
		    // count as user rows in get_not_predefined_index.
		    members.Add(new date_object("DateDef", holidays, rm.GetString("holidays"), false));
		    members.Add(new date_object("DateDef", sholidays, rm.GetString("sholidays"), false));
		}
	    }
	}
	public override void initialize(singleA SingleA, ResourceManager rm)
	{
	    members = new List<date_object>();
	    // The period is the whole next calendar month: FinishDate is the day before the month
	    // after, and display starts five days before NewStartDate. get_previous_month_days then
	    // returns 5, and a 30-day month gives 35 active days.
	    var StartDate = DateTime.Today;
	    var nextmonth = get_next_month(StartDate);
	    var NewStartDate = new DateTime(nextmonth.Year, nextmonth.Month, 1);
	    var nnextmonth = get_next_month(NewStartDate);
	    var FinishDate = new DateTime(nnextmonth.Year, nnextmonth.Month, 1);
	    FinishDate = FinishDate.AddDays(-1); 
	    var StartDisplayDate = NewStartDate.AddDays(-5);
	    var list1 = new List<DateTime>();
	    list1.Add(NewStartDate);
	    members.Add(new date_object("StartDate", list1, rm.GetString("StartDate"), true));
	    var list2 = new List<DateTime>();
	    list2.Add(FinishDate);
	    members.Add(new date_object("FinishDate", list2, rm.GetString("FinishDate"), true));
	    var list3 = new List<DateTime>();
	    list3.Add(StartDisplayDate);
	    members.Add(new date_object("StartDisplayDate", list3, rm.GetString("StartDisplayDate"), true));
	    // The anchor entries must be added first, because make_date_objects reads them through
	    // get_active_days.
	    make_date_objects(SingleA, rm, NewStartDate, FinishDate, StartDisplayDate, false);
	    // Ten empty non-predefined rows follow, counted as user rows.
	    for (int i = 0; i < 10; i++)
	    {
		members.Add(new date_object());
	    }
	}
	public void get_active_day_collections(StringCollection sc)
	{
	    foreach (var date in members)
	    {
		date.get_active_day_collections(sc); 
	    }
	}
	public SortedSet<string> get_active_days_set()
	{
	    var sc = new StringCollection();
	    get_active_day_collections(sc);
	    var output = new SortedSet<string>();
	    foreach (var o in sc)
	    {
		output.Add(o);
	    }
	    return output;
	}
	public int get_active_days()
	{
	    var z = get_date_object_by_name("StartDisplayDate"); 
	    // Inclusive count from display start to finish, hence + 1; a missing anchor entry makes
	    // this throw.
	    return (get_date_object_by_name("FinishDate").get_DateTime(0) - z.get_DateTime(0)).Days + 1; 
	}
	public int get_previous_month_days()
	{
	    var z = get_date_object_by_name("StartDisplayDate"); 
	    return (get_date_object_by_name("StartDate").get_DateTime(0) - z.get_DateTime(0)).Days; 
	}
	public List<DateTime> get_alldays_list()
	{
	    return get_date_object_by_name("AllDays").dates; 
	}
	public List<DateTime> get_holidays_list()
	{
	    // A new empty list is returned when HOLIDAYS was never created, as when the holiday lists
	    // are not built.
	    var a = get_date_object_by_name("HOLIDAYS"); 
	    if (a == null)
	    {
		return new List<DateTime>();
	    }
	    return a.dates;
	}
	public List<DateTime> get_sholidays_list()
	{
	    var a = get_date_object_by_name("SHOLIDAYS"); 
	    if (a == null)
	    {
		return new List<DateTime>();
	    }
	    return a.dates;
	}
	public SortedSet<DateTime> get_property_datetime(string s)
	{
	    // An empty string selects AllDays; otherwise the first in-use row with that def_name
	    // supplies the set, and null means no match.
	    if (s == "")
	    {
		return get_date_object_by_name("AllDays").get_property_datetime();
	    }
	    foreach (var task in members)
	    {
		if (task.use && task.def_name == s)
		{
		    return task.get_property_datetime();
		}
	    }
	    return null;
	}
    }
}
