/*
 * Keeps the list of day-off requests, reads it from and writes it to XML, and concatenates each
 * request's solver line into one text block in list order.
 */
using System.Collections.Generic;
using System.Xml;

namespace schedule_nurse {
    // 개인별 휴식 시간표 설정
    public class DayoffRequests {
        public List<Dayoff> array = new List<Dayoff>(); 
        public List<Dayoff> get_dayoffs() {
            return array;
        }
        // xml 코딩
        public string make_xml_string() {
            string s = "<DayOffRequests>\r\n";
            foreach (Dayoff Dayoff in array) {
                s += Dayoff.make_xml_string();
            }
            s += "</DayOffRequests>\r\n";
            return s;
        }

        // shift 추가하기
        public void add_shift(Dayoff s) {
            array.Add(s);
        }

        // xml을 클래스로 
        public void make_class(XmlNode node, SchedulingPeriod sp) {
            // Every child node becomes a Dayoff, with no check of its name, and each is resolved
            // against sp as it is read.
            foreach (XmlNode a in node.ChildNodes) {
                Dayoff s = new Dayoff();
                s.make_class(a, sp);
                add_shift(s);
            }
        }

        // 컬럼 제약조건 그리기
        public string draw_constraint(SchedulingPeriod sp) {
            string s = "";
            // An empty list yields an empty string.
            foreach(Dayoff d in array) {
                s += d.draw_constraint(sp);
            }
            return s;
        }

    }

}
