/*
 * Models a shift's clock times. Timeofday parses HH:mm or HH:mm:ss text and places it on a fixed
 * reference day, and Timeperiod pairs a start and an end with a shift and a group. An end earlier
 * than the start is moved to the next day, which lets a span cross midnight.
 */
using System;
using System.Xml;

namespace schedule_nurse {
    // 근무 시간 프로파일
    public struct Timeofday {
        public int hour;
        public int min;
        private int sec;

        // 기준일의 시각
        public System.DateTime get_datetime() {
            return new DateTime(2020, 1, 1, hour, min, sec);
        }
        // 시작 시각보다 이르면 다음 날로 넘김
        public System.DateTime get_datetime(System.DateTime Start) {
            System.DateTime s = get_datetime();
            if(s < Start) {
                // A start of 22:00 with an end of 06:00 moves the end to the next day, so
                // get_time_span gives 8 hours; equal times give zero.
                return new DateTime(2020, 1, 2, hour, min, sec);
            }
            return s;
        }
        // xml을 클래스로: HH:mm[:ss]
        public void make_class(XmlNode node) {
            // 07:30 gives 7 hours, 30 minutes and 0 seconds; text without a colon throws on t[1].
            string[] t = node.InnerText.Trim().Split(':');
            hour = Convert.ToInt32(t[0]);
            min = Convert.ToInt32(t[1]);
            sec = t.Length >= 3 ? Convert.ToInt32(t[2]) : 0;
        }
    }

    public class Timeperiod {
        public string shift;
        public string shiftgroup;
        public Timeofday start;
        public Timeofday end;
        
        // 시작 시각
        public System.DateTime get_start_datetime() {
            return start.get_datetime();
        }
        // 두 시각의 간격
        public System.TimeSpan get_time_span() {
            System.DateTime a = start.get_datetime();
            System.DateTime b = end.get_datetime(a);
            System.TimeSpan c = b - a;
            return c;
        }

        // 끝 시각
        public System.DateTime get_end_datetime() {
            System.DateTime a = start.get_datetime();
            System.DateTime b = end.get_datetime(a);
            return b;
        }
        //날짜 체크
        public bool is2days_span() {
            // Both times sit on the same day here, so only an end strictly before the start counts
            // as spanning two days.
            System.DateTime a = start.get_datetime();
            System.DateTime b = end.get_datetime();
            return b < a;
        }

        // xml을 클래스로 
        public void make_class(XmlNode node, SchedulingPeriod sp) {
            foreach(XmlNode a in node.ChildNodes) {
                if(a.Name == "Start") {
                    start = new Timeofday();
                    start.make_class(a);
                } else if (a.Name == "End") {
                    end = new Timeofday();
                    end.make_class(a);
                } else if(a.Name == "ShiftGroup") {
                    // The group is kept as raw text while the shift is resolved through sp; a
                    // missing Start or End stays at 00:00:00.
                    shiftgroup = a.InnerText;
                } else if(a.Name == "Shift") {
                    shift = sp.get_shift(a.InnerText);
                }
            }
        }
    }
}
