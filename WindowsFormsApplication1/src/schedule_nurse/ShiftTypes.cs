/*
 * Describes the period's shift types loaded from XML and turns them into the pieces the solver
 * text and the UI need. Shift derives start and end instants from its Timeofday fields and fills
 * in the duration from the end time when no Duration element is given. ShiftTypes keeps shifts in
 * list order, which fixes each state number: the index for a real shift and the shift count for
 * the off state, used alike by get_shift_n, draw_shift_types and draw_write_sol. It also emits
 * solver expressions such as parameter declarations, X[person][day][_label] elements and $DayEntry
 * lines, and builds rest-time conflict pairs and colour swatches.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;

namespace schedule_nurse {
    // 시프트 종류
    public class Shift {
        public string id;
        public string label;
        public string color = "Gray";
        public bool autoallocate = true;
        public int timeunit; // 시간 (0 = 없음)
        public TimeSpan duration;
        public Timeofday start;
        public Timeofday end;
        /// <summary>
        /// Records which time elements were present so make_xml_string writes back only those.
        /// </summary>
        bool has_start;
        bool has_end;

        public string get_label() {
            // Without a Label the ID is used; this name is what appears in solver identifiers such
            // as _D.
            return label != null ? label : id;
        }
        public DateTime get_start_datetime() {
            return start.get_datetime();
        }
        public DateTime get_end_datetime() {
            // An explicit end is placed relative to the start by end.get_datetime; otherwise the
            // end is start plus duration.
            if (has_end) {
                return end.get_datetime(get_start_datetime());
            }
            return get_start_datetime() + duration;
        }
        // 다음 날에 끝나는지
        public bool is2days_span() {
            // Compares day-of-month only; e.g. a 22:00 start with a 480-minute duration ends at
            // 06:00 the next day, so it spans two days.
            return get_end_datetime().Day != get_start_datetime().Day;
        }

        // xml을 클래스로
        public void make_class(XmlNode node) {
            // A Shift element without an ID attribute fails here, so ID is required.
            id = node.Attributes["ID"].Value;
            bool has_duration = false;
            foreach (XmlNode a in node.ChildNodes) {
                if (a.Name == "Label") {
                    label = a.InnerText;
                } else if (a.Name == "Color") {
                    color = a.InnerText;
                } else if (a.Name == "AutoAllocate") {
                    // Only the exact trimmed text false disables auto-allocation; any other value
                    // keeps it on.
                    autoallocate = a.InnerText.Trim() != "false";
                } else if (a.Name == "TimeUnits") {
                    timeunit = Convert.ToInt32(a.InnerText);
                } else if (a.Name == "Duration") {
                    // Duration is given in whole minutes.
                    duration = TimeSpan.FromMinutes(Convert.ToInt32(a.InnerText));
                    has_duration = true;
                } else if (a.Name == "StartTime") {
                    start.make_class(a);
                    has_start = true;
                } else if (a.Name == "EndTime") {
                    end.make_class(a);
                    has_end = true;
                }
            }
            // An explicit Duration wins; otherwise it is derived after the loop so that StartTime
            // and EndTime are both read whatever their element order.
            if (!has_duration && has_end) {
                duration = get_end_datetime() - get_start_datetime();
            }
        }
        // xml 코딩
        public string make_xml_string() {
            string s = "<Shift ID=\"" + id + "\">";
            if (label != null) {
                s += "<Label>" + label + "</Label>";
            }
            s += "<Color>" + color + "</Color>";
            if (has_start) {
                s += "<StartTime>" + get_start_datetime().ToString("HH:mm:ss") + "</StartTime>";
            }
            if (has_end) {
                s += "<EndTime>" + get_end_datetime().ToString("HH:mm:ss") + "</EndTime>";
            }
            // Duration is written even when it was derived, so a reload treats it as explicit.
            s += "<Duration>" + ((int)duration.TotalMinutes).ToString() + "</Duration>";
            if (timeunit > 0) {
                s += "<TimeUnits>" + timeunit.ToString() + "</TimeUnits>";
            }
            if (!autoallocate) {
                s += "<AutoAllocate>false</AutoAllocate>";
            }
            s += "</Shift>\r\n";
            return s;
        }
    }

    // 시프트 종류 목록
    public class ShiftTypes {
        /// <summary>
        /// When set, the off state Y gets its own number right after the real shifts.
        /// </summary>
        bool root; // 휴무 Y 상태를 추가
        public List<Shift> array = new List<Shift>();

        public ShiftTypes(bool rooot_schedulingperiod) {
            root = rooot_schedulingperiod;
        }
        public bool has_time_units() {
            foreach (Shift s in array) {
                if (s.timeunit > 0) {
                    return true;
                }
            }
            return false;
        }
        // 근무 시간(분) 종류
        public SortedSet<int> get_duration_set() {
            SortedSet<int> set = new SortedSet<int>();
            foreach (Shift s in array) {
                set.Add((int)s.duration.TotalMinutes);
            }
            return set;
        }
        public bool is_all_shift_duration_same() {
            // Also true for an empty list, whose set is empty.
            return get_duration_set().Count <= 1;
        }
        // a 다음날 b 까지 휴식이 min_rest_time(분) 미만인 쌍
        public List<string2> get_inhibit_shift(int min_rest_time) {
            List<string2> ret = new List<string2>();
            foreach (Shift a in array) {
                foreach (Shift b in array) {
                    // Rest runs from a's end to b's start one day later; e.g. a ending at 22:00
                    // and b starting at 06:00 on the same base day give 480 minutes, so with
                    // min_rest_time 660 the pair is listed; each shift is also paired with itself.
                    if ((b.get_start_datetime().AddDays(1) - a.get_end_datetime()).TotalMinutes < min_rest_time) {
                        ret.Add(new string2(a.get_label(), b.get_label()));
                    }
                }
            }
            return ret;
        }
        public void get_shift_data_type_ids(ref List<string> ids) {
            foreach (Shift s in array) {
                ids.Add(s.get_label());
            }
        }
        public int get_nof_shifts() {
            return array.Count;
        }
        // 시프트 번호 (휴무 = 시프트 수, 없으면 -1)
        public int get_shift_n(string key) {
            // Both off markers share the number just past the real shifts; e.g. with shifts D, E
            // and N, Y maps to 3, matching _Y in draw_shift_types when root is set.
            if (key == "Y" || key == "-") {
                return array.Count;
            }
            // Matches either ID or label; -1 when neither matches.
            return array.FindIndex(s => s.id == key || s.get_label() == key);
        }
        // 해 표시용 색 비트맵
        public Bitmap get_solution_bitmap(string shift) {
            Color c = Color.White;
            Shift s = array.Find(x => x.get_label() == shift);
            // Only known colour names are applied; unknown names or unknown shifts leave the
            // swatch white.
            if (s != null && Color.FromName(s.color).IsKnownColor) {
                c = Color.FromName(s.color);
            }
            // The 16×16 bitmap goes to the caller; only the Graphics is disposed here.
            Bitmap bmp = new Bitmap(16, 16);
            using (Graphics g = Graphics.FromImage(bmp)) {
                g.Clear(c);
            }
            return bmp;
        }

        // 상태 선언: parameter int MSB=2; parameter int _D=0; ...
        public string draw_shift_types(int nof_states) {
            // MSB is the highest state index; e.g. three shifts with root give n=4 and MSB=3,
            // unless nof_states asks for more.
            int n = Math.Max(nof_states, array.Count + (root ? 1 : 0));
            string s = "parameter int MSB=" + (n - 1).ToString() + ";\r\n";
            for (int i = 0; i < array.Count; i++) {
                s += "parameter int _" + array[i].get_label() + "=" + i.ToString() + ";\r\n";
            }
            if (root) {
                s += "parameter int _Y=" + array.Count.ToString() + ";\r\n";
            }
            return s;
        }
        // X[i][j] 의 켜진 비트의 시프트 이름 출력, 없으면 Y
        public string draw_write_sol(int nof_states, bool to_file) {
            string s = "";
            foreach (Shift sh in array) {
                // Order follows the list, so when several bits are set the earliest shift wins;
                // the emitted text uses i, j and, for file output, fp, which the surrounding
                // generated code has to provide.
                s += "if (X[i][j][_" + sh.get_label() + "]) " + draw_write(sh.get_label(), to_file) + "\r\nelse ";
            }
            s += draw_write("Y", to_file) + "\r\n";
            return s;
        }
        string draw_write(string label, bool to_file) {
            return to_file ? "$fwrite(fp,\"" + label + "\");" : "$write(\"" + label + "\");";
        }
        // X[2][5][_D], 휴무 "-" 는 _Y
        public string draw_element(int person, int day, string shift) {
            // The - used in patterns maps to the off state's _Y name.
            if (shift == "-") {
                shift = "Y";
            }
            return "X[" + person.ToString() + "][" + day.ToString() + "][_" + shift + "]";
        }
        // 허용 시프트 번호: $DayEntry(X[2][5],0,1);
        public string draw_day_entry(int person, int day, List<int> ns) {
            // Numbers are appended in the given order; an empty list yields the same form as the
            // shift-less overload.
            string s = "$DayEntry(X[" + person.ToString() + "][" + day.ToString() + "]";
            foreach (int n in ns) {
                s += "," + n.ToString();
            }
            return s + ");\r\n";
        }
        // 고정 시프트: $DayEntry(X[2][5][_D]); , "" 이면 $DayEntry(X[2][5]);
        public string draw_day_entry(int person, int day, string shift) {
            if (shift.Length == 0) {
                return "$DayEntry(X[" + person.ToString() + "][" + day.ToString() + "]);\r\n";
            }
            return "$DayEntry(" + draw_element(person, day, shift) + ");\r\n";
        }

        // xml을 클래스로
        public void make_class(XmlNode node) {
            foreach (XmlNode a in node.ChildNodes) {
                // List order here fixes state numbers, so reordering Shift elements in the XML
                // renumbers the states.
                if (a.Name == "Shift") {
                    Shift s = new Shift();
                    s.make_class(a);
                    array.Add(s);
                }
            }
        }
        // xml 코딩
        public string make_xml_string() {
            string s = "<ShiftTypes>\r\n";
            foreach (Shift sh in array) {
                s += sh.make_xml_string();
            }
            s += "</ShiftTypes>\r\n";
            return s;
        }
    }
}
