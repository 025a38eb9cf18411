/*
 * Keeps the list of day-on requests, reads and writes them as XML, and joins their solver lines in
 * list order into one string.
 */
using System.Collections.Generic;
using System.Xml;

namespace schedule_nurse {
    // 개인별 휴게 시간표 설정하기
    public class DayonRequests {
        public List<Dayon> array = new List<Dayon>(); // 리스트!
        public List<Dayon> get_dayons() {
            return array;
        }
        // xml 코딩
        public string make_xml_string() {
            string s = "<DayOnRequests>\r\n";
            foreach (Dayon dayon in array) {
                s += dayon.make_xml_string();
            }
            s += "</DayOnRequests>\r\n";
            return s;
        }

        // shift 추가하기
        public void add_shift(Dayon s) {
            array.Add(s);
        }

        // xml을 클래스로 
        public void make_class(XmlNode node, SchedulingPeriod sp) {
            // Every child node is turned into a Dayon without checking its name.
            foreach (XmlNode a in node.ChildNodes) {
                Dayon s = new Dayon();
                s.make_class(a, sp);
                add_shift(s);
            }
        }

        // 컬럼 제약조건 그리기
        public string draw_constraint(SchedulingPeriod sp) {
            string s = "";
            // A request with no shift type contributes nothing, so the output can have fewer lines
            // than the list has entries.
            foreach(Dayon d in array) {
                s += d.draw_constraint(sp);
            }
            return s;
        }

    }

}
