using System;
using System.Xml;

namespace schedule_nurse {
    // 개인별 휴식 종류 - 개인적인 휴식만 가중치를 받지 않음
    public class Dayon {
        //시작일 또는 그 이후 N일부터 시작 또는 Sunday, October 8, 2017 일주일 중 일 또는 10/8/2017 날짜
        int day = - 1; // 시작일 또는 그 이후 N일부터 시작 
        public int weight; // 가중치
        public string employee; // 개인 ID
        public string shift_type; // 쉼 D, Y 등
        public Date date = new Date(); // ex: Sunday, October 8, 2017

        // 날짜 얻기
        public DateTime get_datetime(WindowsFormsApplication1.singleA SingleA) {
            return Gloval.get_datetime(SingleA, day, date);
        }
        

        // 날짜 문자열 설정
        public void set_datagridview_day_string(string s) {
            // Integer text sets the day offset. Other text goes to date.
            if (Gloval.TryParseToInt(s)) {
                day = Convert.ToInt32(s);
                return;
            }
            date.set_Date(s);
        }

        // xml 코딩
        public string make_xml_string() {
            string s = "<DayOn weight=\"" + weight + "\">";
            s += "<EmployeeID>";
            s += employee;
            s += "</EmployeeID>";
            if(day != -1) {
                s += "<Day>";
                s += day.ToString();
                s += "</Day>";
            }
            if(date.has_date_indication()) {
                s += "<Date>";
                s += date.make_xml_string();
                s += "</Date>";
            }
            // Shift is always written, and is empty when shift_type is null.
            s += "<Shift>"; 
            s += shift_type + "</Shift></DayOn>\r\n";
            return s;
        }

        // datagridview에 표시할 날짜 문자열
        public string get_datagridview_string() {
            if(day != -1) {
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
                // Skips "weight=" and its opening quote. Only an integer value converts.
                i += 8;
                int e = s.IndexOf("\"", i);
                string a = s.Substring(i, e - i);
                weight = Convert.ToInt32(a);
            }
            foreach (XmlNode a in list) {
                // ShiftTypeID or Shift, EmployeeID, Day and Date are read; a stored day picks the
                // column, else the date does.
                if (a.Name == "ShiftTypeID" || a.Name == "Shift") {
                    shift_type = sp.get_shift(a.InnerText);
                } else if (a.Name == "EmployeeID") {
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
            // Nothing is emitted without a shift type. Person 2, day 5, shift D gives
            // $DayEntry(X[2][5][_D]);
            if (shift_type != null) {
                s += "$DayEntry(X[";
                s += person.ToString();
                s += "][";
                s += day0.ToString();
                s += "][_";
                s += shift_type;
                s += "]);\r\n";
            }
            return s;
        }

    }

}
