using System.Collections.Generic;
using System.Xml;

namespace schedule_nurse {
    // 시프트 그룹
    public class Shiftgroup {
        public string id;
        /// <summary>
        /// Holds shift names as sp.get_shift returns them; right_shift and draw_element compare
        /// against these.
        /// </summary>
        public List<string> array = new List<string>(); // 시프트 라벨

        public SortedSet<string> get_sorted_set() {
            return new SortedSet<string>(array);
        }
        // $Or(X[2][5][_D],X[2][5][_N])
        public string draw_element(int person, int day) {
            // An empty group yields "$Or()".
            string s = "$Or(";
            for (int i = 0; i < array.Count; i++) {
                if (i != 0) {
                    s += ",";
                }
                s += "X[" + person.ToString() + "][" + day.ToString() + "][_" + array[i] + "]";
            }
            return s + ")";
        }
        // xml을 클래스로: <ShiftGroup ID="G"><Shift>E</Shift>…</ShiftGroup> 또는 ID 없는 인라인 집합
        public void make_class(XmlNode node, SchedulingPeriod sp) {
            XmlAttribute a_id = node.Attributes["ID"];
            if (a_id != null) {
                id = a_id.Value;
            }
            foreach (XmlNode a in node.ChildNodes) {
                if (a.Name == "Shift") {
                    array.Add(sp.get_shift(a.InnerText.Trim()));
                }
            }
        }
        // xml 코딩
        public string make_xml_string() {
            string s = "<ShiftGroup";
            // An inline group without an ID is written without the attribute, so it reads back the
            // same.
            if (id != null) {
                s += " ID=\"" + id + "\"";
            }
            s += ">";
            foreach (string sh in array) {
                s += "<Shift>" + sh + "</Shift>";
            }
            s += "</ShiftGroup>\r\n";
            return s;
        }
    }

    // 시프트 그룹 목록
    public class Shiftgroups {
        public List<Shiftgroup> array = new List<Shiftgroup>();

        public Shiftgroup get_shift_group(string key) {
            // Returns the first group with this id. Inline groups have a null id and match only a
            // null key.
            return array.Find(g => g.id == key);
        }
        public bool right_shift(string shift_group, string target_shift) {
            Shiftgroup g = get_shift_group(shift_group);
            // An unknown group never matches.
            return g != null && g.array.Contains(target_shift);
        }
        public void get_shift_data_type_ids(ref List<string> ids) {
            foreach (Shiftgroup g in array) {
                ids.Add(g.id);
            }
        }
        public string draw_element(int person, int day, string shift_group) {
            Shiftgroup g = get_shift_group(shift_group);
            // An unknown group yields "", which draws no term.
            return g == null ? "" : g.draw_element(person, day);
        }
        // xml을 클래스로
        public void make_class(XmlNode node, SchedulingPeriod sp) {
            foreach (XmlNode a in node.ChildNodes) {
                if (a.Name == "ShiftGroup") {
                    Shiftgroup g = new Shiftgroup();
                    g.make_class(a, sp);
                    array.Add(g);
                }
            }
        }
        // xml 코딩
        public string make_xml_string() {
            string s = "<ShiftGroups>\r\n";
            foreach (Shiftgroup g in array) {
                s += g.make_xml_string();
            }
            s += "</ShiftGroups>\r\n";
            return s;
        }
    }
}
