/*
 * Holds fixed assignments per employee in two forms: the list of AssignEmployee entries, used for
 * XML output and constraint drawing, and a sorted index from each employee to all of that
 * employee's Assign items, used for lookups. add_shift is the only place that fills both. Entries
 * must therefore go through it, or through make_class, for the index to stay in step with the
 * list.
 */
using System.Collections.Generic;
using System.Xml;

namespace schedule_nurse {
    // 고정 시간 근무표 목록
    public class FixedAssignments {
        // 개별 시간 고정 근무
        public List<AssignEmployee> array = new List<AssignEmployee>(); // AssignEmployee의 배열
        public List<AssignEmployee> get_assign_employees() {
            return array;
        }
        // 고정 근무가 있는 각 사람에 대하여
        SortedDictionary<string, List<Assign>> employee_assign_list = new SortedDictionary<string, List<Assign>>();

        // 가중치 수집
        public void scan_weights(ref List<int> weight_list) {
            foreach (AssignEmployee b in array) {
                b.scan_weights(ref weight_list);
            }
        }

        // 코딩 그리기
        public string draw_constraint(SchedulingPeriod sp) {
            string s = "";
            foreach (AssignEmployee b in array) {
                s += b.draw_constraint(sp);
            }
            return s;
        }

        // soft constraint 계산 코딩 그리기
        public string draw_soft_constraint(SchedulingPeriod sp, int W, int person, int day, ref int i1, ref int i2, ref int i3) {
            // The ref counters are handed to each entry in turn, so values left by one entry carry
            // into the next.
            string s = "";
            foreach (AssignEmployee b in array) {
                s += b.draw_soft_constraint(sp, W, person, day, ref i1, ref i2, ref i3);
            }
            return s;
        }

        // xml 코딩
        public string make_xml_string() {
            string s = "<FixedAssignments>\r\n";
            foreach (AssignEmployee shift in array) {
                s += shift.make_xml_string();
            }
            s += "</FixedAssignments>\r\n";
            return s;
        }

        // 고정 시프트 추가
        public void add_shift(AssignEmployee s) {
            array.Add(s);
            // A second entry for the same employee does not replace the first; its Assign items
            // are appended to the existing list.
            if (!has_fixed_assign(s.employee)) {
                employee_assign_list.Add(s.employee, new List<Assign>());
            }
            foreach (Assign a in s.assign_list) {
                employee_assign_list[s.employee].Add(a);
            }
        }

        // 고정 근무가 있는지 확인
        public bool has_fixed_assign(string p) {
            return employee_assign_list.ContainsKey(p);
        }
        // 고정 근무 목록 얻기
        public List<Assign> get_assign_list(string p) {
            // With no entry a new empty list is returned; otherwise the stored list itself is
            // returned, so changes made by the caller alter the index.
            List<Assign> list = new List<Assign>();
            if (!has_fixed_assign(p)) {
                return list;
            }
            return employee_assign_list[p];
        }

        // xml을 읽어서 클래스로 만든다
        public void make_class(XmlNode node, SchedulingPeriod sp) {
            // 각 하위 노드 순서
            foreach (XmlNode a in node.ChildNodes) {
                // Only Employee children are read; nodes with other names are skipped.
                if (a.Name == "Employee") {
                    AssignEmployee x = new AssignEmployee();
                    x.make_class(a, sp);
                    add_shift(x);
                }
            }
        }
    }

}
