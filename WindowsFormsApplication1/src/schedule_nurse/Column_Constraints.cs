using System.Collections.Generic;
using System.Xml;

namespace schedule_nurse {
    // 기간 이동 제한 구속조건의 모음
    // OR 연산해 주기 때문에 일주일 제한은 일주일 단위로 묶어줌
    // ID는 요일 구분 일주일 기준으로 1주일 요일인경우
    public class Column_Constraints {
        List<Column_Constraint> array = new List<Column_Constraint>();//이동 제한 기간 리스트

        public List<Column_Constraint> get_column_constraint() {
            return array;
        }
        public Column_Constraint get_column_constraint(string id) {
            // The first match wins when IDs repeat. No match returns null.
            foreach(Column_Constraint cc in array) {
                if(cc.id == id) {
                    return cc;
                }
            }
            return null;
        }
        public void add_column_constraint(Column_Constraint lists) {
            array.Add(lists);
        }

        // xml 코딩
        public string make_xml_string() {
            const string w_default = "<Column_Constraints>";
            string s = w_default;
            foreach (Column_Constraint t in array) {
                s += t.make_xml_string();
            }
            s += "</Column_Constraints>\r\n";
            return s;
        }
        // xml을 클래스로 
        public void make_class(XmlNode node) {
            foreach (XmlNode a in node.ChildNodes) {
                // Only Column_Constraint children are read; other nodes are skipped.
                if (a.Name == "Column_Constraint") {
                    Column_Constraint t = new Column_Constraint();
                    t.make_class(a);
                    add_column_constraint(t);
                }
            }
        }

    }
}
