using System;
using System.Xml;

namespace schedule_nurse {
    // 개인별 휴식 종류
    public class Dayoff {
        //시작일 또는 그 이후 N일부터 시작 또는 Sunday, October 8, 2017 일주일 중 일 또는 10/8/2017 날짜
        private int day = -1; // 시작일 또는 그 이후 N일부터 시작 
        public double weight; // 가중치
        public string employee; // 개인 ID
        public Date date = new Date(); // ex: Sunday, October 8, 2017

        // 날짜 얻기
        public DateTime get_datetime(WindowsFormsApplication1.singleA SingleA) {
            return Gloval.get_datetime(SingleA, day, date);
        }

        // 날짜 문자열 설정
        public void set_datagridview_day_string(string s) {
            if (Gloval.TryParseToInt(s)) {
                day = Convert.ToInt32(s);
                return;
            }
            date.set_Date(s);
        }
        // xml 코딩
        public string make_xml_string() {
            string s = "<DayOff weight=\"" + weight + "\">";
            s += "<EmployeeID>";
            s += employee;
            s += "</EmployeeID>";
            if (day != -1) {
                s += "<Day>";
                s += day.ToString();
                s += "</Day>";
            }
            if (date.has_date_indication()) {
                s += "<Date>";
                s += date.make_xml_string();
                s += "</Date>";
            }
            s += "</DayOff>\r\n";
            return s;
        }

        // datagridview에 표시할 날짜 문자열
        public string get_datagridview_string() {
            if (day != -1) {
                return day.ToString();
            } else {
                return date.get_datetime().ToString(); // 데이터타임속에 있는 일들만 스트링으로 변환
            }
        }

        // 가중치확인
        public bool is_soft_constraint() {
            // Always false; nothing calls this.
            return false;
        }
        

        // xml을 클래스로 
        public void make_class(XmlNode node, SchedulingPeriod sp) {
            XmlNodeList list = node.ChildNodes;
            string s = node.OuterXml;
            int i = s.IndexOf("weight=");
            if (i >= 0) {
                // Skips "weight=" and its quote. A non-integer value throws.
                i += 8;
                int e = s.IndexOf("\"", i);
                string a = s.Substring(i, e - i);
                weight = Convert.ToInt32(a);
            }
            // EmployeeID, Day and Date are read; a stored day picks the column, else the date does.
            foreach (XmlNode a in list) {
                if (a.Name == "EmployeeID") {
                    employee = sp.get_employee(a.InnerText);
                } else if (a.Name == "Day") {
                    day = Convert.ToInt32(a.InnerText);
                } else if (a.Name == "Date") {
                    date = new Date();
                    date.make_class(a);
                }
            }
        }

        private int get_startday(SchedulingPeriod sp) {
            if (day != -1) {
                return day;
            }
            return sp.day_selection(date);
        }

        // 컬럼 제약조건 그리기
        public string draw_constraint(SchedulingPeriod sp) {
            string s = "";
            int day0 = get_startday(sp);
            int person = sp.get_person_n(employee);
            // Person 2, day 5 gives $Or(X[2][5][_Y]);//DayOffRequest
            s += "$Or(X[" + person.ToString() + "][" + day0.ToString() + "][_Y]);//DayOffRequest\r\n";
            return s;
        }

    }

}
