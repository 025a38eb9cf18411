/*
 * One row of a column constraint: a list of (ID, count) pairs, where each ID is a skill or some
 * other person attribute. Each pair draws the persons who match its ID on a given day, and the row
 * wraps all pairs in $And. Column_Constraint relies on the sums and counts checked here, and it
 * calls the row drawing with the exact-count form.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace schedule_nurse {
    // 기간 이동 제한 구속조건의 단행 원소
    // 각 기간 셀
    public class String_Array {
        List<string_int> array = new List<string_int>(); // 시프트 한계의 목록이다 <ShiftTypeID, int>의 쌍 리스트
        /// <summary>
        /// A value type, so the list hands out copies; changing a pair means storing it back into
        /// the list.
        /// </summary>
        public struct string_int { // 스킬 ID, 인원 수
            public string id;
            public int count;
            /// <summary>
            /// Scans persons 0 to sp.get_persons()-1. An ID known as a skill is passed to
            /// right_person as the skill argument, and any other ID goes in the next slot. Each
            /// match adds a shift label, drawn with the flag false when shift is a shift ID and
            /// true otherwise.
            /// </summary>
            public string draw_constraint(SchedulingPeriod sp, int day, string shift, string shift_group, bool adder_required) {
                string s = "";
                // Without the adder, the matching labels are joined into one $Or; no matches gives
                // $Or().
                if (!adder_required) {
                    s += "$Or(";
                    bool first = true;
                    for (int person = 0; person < sp.get_persons(); person++) { // 각 사람에 대하여
                        if (sp.is_skill_id(id)) { //스킬 감지
                            if (sp.right_person(person, id, null, day)) {
                                bool sft = false;
                                if (!first) {
                                    s += ",";
                                }
                                if(sp.is_shift_id(shift, ref sft)) {
                                    s += sp.draw_shift_label(shift, person, day, false);
                                } else {
                                    s += sp.draw_shift_label(shift, person, day, true);
                                }
                                first = false;
                            }
                        } else {
                            if (sp.right_person(person, null, id, day)) {
                                bool sft2 = false;
                                if (!first) {
                                    s += ",";
                                }
                                if(sp.is_shift_id(shift, ref sft2)) {
                                    s += sp.draw_shift_label(shift, person, day, false);
                                } else {
                                    s += sp.draw_shift_label(shift, person, day, true);
                                }
                                first = false;
                            }
                        }
                    }
                    s += ")";
                } else {
                    // In the exact-count form, count appears as both bounds, followed by 2 and
                    // then the matching labels. With count 2 and persons 0 and 3 matching it reads
                    // $SeqExpr(2,2,2,<label 0>,<label 3>).
                    s += "$SeqExpr(";
                    s += count.ToString();
                    s += ",";
                    s += count.ToString();
                    s += ",";
                    s += "2";
                    // Starts false, unlike in the $Or branch, so a comma goes before the first
                    // label to separate it from the 2.
                    bool first = false; 
                    for (int person = 0; person < sp.get_persons(); person++) { // 각 사람에 대하여
                        if (sp.is_skill_id(id)) {
                            if (sp.right_person(person, id, null, day)) {
                                bool sft = false;
                                if (!first) {
                                    s += ",";
                                }
                                if(sp.is_shift_id(shift, ref sft)) {
                                    s += sp.draw_shift_label(shift, person, day, false);
                                } else {
                                    s += sp.draw_shift_label(shift, person, day, true);
                                }
                                first = false;
                            }
                        } else {
                            if (sp.right_person(person, null, id, day)) {
                                bool sft2 = false;
                                if (!first) {
                                    s += ",";
                                }
                                if(sp.is_shift_id(shift, ref sft2)) {
                                    s += sp.draw_shift_label(shift, person, day, false);
                                } else {
                                    s += sp.draw_shift_label(shift, person, day, true);
                                }
                                first = false;
                            }
                        }
                    }
                    s += ")";
                }
                return s;
            }
        }

        public List<string_int> get_string_int() {
            return array;
        }

        //원소 갯수가 모두 1인가?
        public bool each_one_person() {
            // An empty row counts as true.
            foreach(string_int x in array) {
                if(x.count != 1) {
                    return false;
                }
            }
            return true;
        }
        //원소 갯수를 모두 합한것.
        public int get_person_sum() {
            // Used by Column_Constraint.redundant_check to compare the row total with a required
            // count; an empty row sums to 0.
            int sum = 0;
            foreach(string_int x in array) {
                sum = sum + x.count;
            }
            return sum;
        }

        //요소를 리스트에 추가
        public void add(string_int s) {
            array.Add(s);
        }
        
        // xml 코딩
        public string make_xml_string() {
            const string w_default = "<String_Array>";
            string s = w_default;
            foreach (string_int t in array) {
                s += "<SkillTypeID>";
                s += t.id;
                s += "</SkillTypeID>";
                s += "<COUNT>";
                s += t.count.ToString();
                s += "</COUNT>";
            }
            s += "</String_Array>\r\n";
            return s;
        }
        // xml을 클래스로 
        public void make_class(XmlNode node) {
            XmlNodeList list = node.ChildNodes;
            // One pair is reused across children: SkillTypeID sets its id and each COUNT adds a
            // copy, so an ID must come before its counts. ID A, then COUNT 2, then COUNT 1 gives
            // (A,2) and (A,1); a COUNT before any ID adds a null id.
            string_int s;
            s = new string_int();
            foreach (XmlNode a in list) {
                if (a.Name == "SkillTypeID") {
                    s.id = a.InnerText;
                } else if (a.Name == "COUNT") {
                    s.count = Convert.ToInt32(a.InnerText);
                    add(s);
                }
            }
        }

        // 컬럼 제약조건 그리기 (각 기간 전체 cell을 지나가면서 or 관계 제약 생성)
        public string draw_constraint(SchedulingPeriod sp, int day, string shift, string shift_group, bool adder_required) {
            // Pairs are joined with commas inside $And and the row ends with a line break; an
            // empty row gives $And().
            string s = "$And(";
            int w = 0;
            foreach (string_int x in array) {
                if (w != 0) {
                    s += ",";
                }
                s += x.draw_constraint(sp, day, shift, shift_group, adder_required);
                ++w;
            }
            s += ")\r\n";
            return s;
        }

    } // end of class string_Array
}
