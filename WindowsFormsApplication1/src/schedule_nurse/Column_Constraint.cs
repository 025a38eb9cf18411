/*
 * Holds one column constraint: an ID plus rows of String_Array, each row a set of per-skill person
 * counts. It reads and writes its own XML element, handing each String_Array child to a row. It
 * draws the rows as solver text in which any one row may hold: each row becomes an $And of
 * exact-count terms, and all rows sit inside one $Or. draw_constraint also sets its ref flag when
 * min and max coincide and every row already sums to that count.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace schedule_nurse {
    // 기간 이동 제한 제약 조건
    public class Column_Constraint {
        public string id; // D,N 근무시간 단위 
        List<String_Array> array = new List<String_Array>(); // 각 주, 월 단위로 
        public List<String_Array> get_string_array() {
            return array;
        }
        public void add_row(String_Array lists) {
            array.Add(lists);
        }

        // xml 코딩
        public string make_xml_string() {
            string s = "<Column_Constraint>";
            s += "<ID>";
            s += id;
            s += "</ID>\r\n";
            foreach (String_Array t in array) {
                s += t.make_xml_string();
            }
            s += "</Column_Constraint>\r\n";
            return s;
        }
        // xml을 클래스로 
        public void make_class(XmlNode node) {
            foreach (XmlNode a in node.ChildNodes) {
                if (a.Name == "ID") {
                    id = a.InnerText;
                } else if (a.Name == "String_Array") {
                    String_Array t = new String_Array();
                    t.make_class(a);
                    add_row(t);
                }
            }
        }

        // 모든 행의 인원 합이 같은지 확인
        public bool redundant_check(int main_sum) {
            foreach(String_Array sa in array) {
                if(sa.get_person_sum() != main_sum) {
                    return false;
                }
            }
            return true;
        }

        //원소 갯수가 모두 1인가?
        public bool each_one_person() {
            foreach(String_Array sa in array) {
                if(!sa.each_one_person()) {
                    return false;
                }
            }
            return true;
        }

        // 컬럼 제약조건 그리기
        public string draw_constraint(SchedulingPeriod sp, int day, double min_, double max_, string shift, string shift_group, ref bool redundant) {
            string s = "";
            // Convert.ToInt32 rounds a double to the nearest integer, with ties going to even, so
            // 2.5 becomes 2.
            int i_min = Convert.ToInt32(min_);
            int i_max = Convert.ToInt32(max_);
            if(i_min == i_max) {
                // The flag is only ever set to true here, never cleared; with no rows
                // redundant_check returns true, so any equal min and max marks it.
                if(redundant_check(i_min)) {
                    redundant = true;
                }
            }
            s += "$Or(";
            int w = 0;
            foreach (String_Array x in array) {
                if (w != 0) {
                    s += ",";
                }
                // Passing true makes each row emit exact-count $SeqExpr terms; rows are separated
                // by commas, and an empty list gives $Or();.
                s += x.draw_constraint(sp, day, shift, shift_group, true);
                ++w;
            }
            s += ");\r\n";
            return s;
        }

    }
}
