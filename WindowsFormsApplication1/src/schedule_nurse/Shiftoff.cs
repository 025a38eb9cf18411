using System;
using System.Xml;

namespace schedule_nurse {
    // 개인별 종류별 휴식 종류
    public class Shiftoff {
        //시작일 또는 그 이후 N일부터 시작 또는 Sunday, October 8, 2017 일주일 중 일 또는 10/8/2017 날짜
        private int day = -1; // 시작일 또는 그 이후 N일부터 시작 
        public double weight; // 가중치
        public string shift_group_id; // 시프트 그룹 ID
        public string shift_type; //쉴 근무 시간표 7a, 7b, 8b 등
        public string employee; // 개인 ID
        public Date date = new Date(); // ex: Sunday, October 8, 2017
        
        // 날짜 얻기
        public System.DateTime get_datetime(WindowsFormsApplication1.singleA SingleA) {
            System.DateTime start = SingleA.get_date_objects().get_date_object_by_name("StartDate").get_DateTime(0);
            // A day of 0 or more counts from StartDate; otherwise the stored date is used.
            if(day >= 0) {
                return start.AddDays(day);
            }
            return date.get_datetime();
        }

        // 시프트 또는 시프트 그룹 설정
        public void set_datagridview_shift_type(SchedulingPeriod sp, string s) {
            bool b = false;
            // A known shift ID sets shift_type; any other text becomes shift_group_id.
            if(sp.is_shift_id(s, ref b)) {
                shift_type = s;
            } else {
                shift_group_id = s;
            }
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
            string s = "<ShiftOff weight=\"" + weight + "\">";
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
            if (shift_type != null && shift_type.Length >= 1) {
                s += "<Shift>";
                s += shift_type;
                s += "</Shift>";
            }
            if (shift_group_id != null && shift_group_id.Length >= 1) {
                s += "<ShiftGroupID>";
                s += shift_group_id;
                s += "</ShiftGroupID>";
            }
            s += "</ShiftOff>\r\n";
            return s;
        }

        // datagridview 관련 함수
        public string get_datagridview_shift() {
            if (shift_type != null && shift_type.Length >= 1) {
                return shift_type;
            } else {
                // Returns shift_group_id when no shift type is set.
                return shift_group_id;
            }
        }

        // datagridview에 표시할 날짜 문자열
        public string get_datagridview_string() {
            if (day != -1) {
                return day.ToString();
            } else {
                return date.get_datetime().ToString(); // 데이터타임속에 있는 일들만 스트링으로 변환
            }
        }

        // xml을 클래스로 
        public void make_class(XmlNode node, SchedulingPeriod sp) {
            XmlNodeList list = node.ChildNodes;
            string s = node.OuterXml;
            int i = s.IndexOf("weight=");
            if (i >= 0) {
                // Skips "weight=" and its quote. A non-integer value throws, and so does a missing
                // closing quote.
                i += 8;
                int e = s.IndexOf("\"", i);
                string a = s.Substring(i, e - i);
                weight = Convert.ToInt32(a);
            }
            foreach (XmlNode a in list) {
                // Shift and ShiftTypeID are both accepted; if both appear, the later one wins.
                if (a.Name == "ShiftTypeID" || a.Name == "Shift") {
                    shift_type = sp.get_shift(a.InnerText);
                } else if (a.Name == "ShiftGroupID") {
                    shift_group_id = Gloval.get_shift_group(a.InnerText);
                } else if (a.Name == "EmployeeID") {
                    employee = sp.get_employee(a.InnerText);
                } else if (a.Name == "Date") {
                    date = new Date();
                    date.make_class(a);
                } else if(a.Name == "Day") {
                    day = Convert.ToInt32(a.InnerText);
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
            // A shift type, else a group looked up by ID, is negated. Person 2, day 5, shift D
            // gives $Inv(X[2][5][_D]);
            if (shift_type != null) {
                s += "$Inv(X[";
                s += person.ToString();
                s += "][";
                s += day0.ToString();
                s += "][_";
                s += shift_type;
                s += "]);\r\n";
            } else if (shift_group_id != null) {
                s += "$Inv(" + sp.get_shift_group(shift_group_id).draw_element(person, day0) + ");\r\n";
            }
            return s;
        }

    }

}
