/*
 * Keeps the list of shift-off requests, reads and writes them as XML, and concatenates each
 * request's negated $Inv line into one text in list order.
 */
using System.Collections.Generic;
using System.Xml;

namespace schedule_nurse {
    // 개인별 시프트 종류별 휴식 시간표 설정
    public class ShiftoffRequests {
        public List<Shiftoff> array = new List<Shiftoff>(); // 리스트!
        public List<Shiftoff> get_shiftoffs() {
            return array;
        }
        // xml 코딩
        public string make_xml_string() {
            string s = "<ShiftOffRequests>\r\n";
            foreach (Shiftoff shift in array) {
                s += shift.make_xml_string();
            }
            s += "</ShiftOffRequests>\r\n";
            return s;
        }

        // shift 추가하기
        public void add_shift(Shiftoff s) {
            array.Add(s);
        }

        // xml을 클래스로 
        public void make_class(XmlNode node, SchedulingPeriod sp) {
            // Every child node becomes a Shiftoff regardless of its name, resolved through sp
            // while it is read.
            foreach (XmlNode a in node.ChildNodes) {
                Shiftoff s = new Shiftoff();
                s.make_class(a, sp);
                add_shift(s);
            }
        }

        // 컬럼 제약조건 그리기
        public string draw_constraint(SchedulingPeriod sp) {
            string s = "";
            // Requests with neither a shift type nor a group add nothing; an empty list gives an
            // empty string.
            foreach(Shiftoff d in array) {
                s += d.draw_constraint(sp);
            }
            return s;
        }

    }

}
