/*
 * Keeps the list of shift-on requests, reads and writes them as XML, and joins each request's
 * solver lines in list order.
 */
using System.Collections.Generic;
using System.Xml;

namespace schedule_nurse {
    // 개인별 시프트 지정
    public class ShiftonRequests {
        public List<Shifton> array = new List<Shifton>(); // 리스트!
        public List<Shifton> get_shiftons() {
            return array;
        }
        // xml 코딩
        public string make_xml_string() {
            string s = "<ShiftOnRequests>\r\n";
            foreach (Shifton shift in array) {
                s += shift.make_xml_string();
            }
            s += "</ShiftOnRequests>\r\n";
            return s;
        }

        // shift 추가하기
        public void add_shift(Shifton s) {
            array.Add(s);
        }

        // xml을 클래스로 
        public void make_class(XmlNode node, SchedulingPeriod sp) {
            // Every child node becomes a Shifton with no check of its name, resolved through sp as
            // it is read.
            foreach (XmlNode a in node.ChildNodes) {
                Shifton s = new Shifton();
                s.make_class(a, sp);
                add_shift(s);
            }
        }

        // 컬럼 제약조건 그리기
        public string draw_constraint(SchedulingPeriod sp) {
            string s = "";
            // Each request starts with its own comment line, so even one without a shift still
            // adds text.
            foreach(Shifton d in array) {
                s += d.draw_constraint(sp);
            }
            return s;
        }

    }

}
