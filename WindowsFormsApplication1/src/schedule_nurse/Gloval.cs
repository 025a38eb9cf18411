using System;

namespace schedule_nurse {
    // 공용 변환 함수
    public static class Gloval {
        // 정수 문자열인지 (날짜 오프셋 "3" 과 날짜 문자열을 구별)
        public static bool TryParseToInt(string s) {
            int v;
            return s != null && int.TryParse(s.Trim(), out v);
        }
        // 시프트 그룹 ID 정리
        public static string get_shift_group(string s) {
            return s == null ? null : s.Trim();
        }
        // 계약 ID 정리 (Employee.contract_id 와 같은 값이어야 함)
        public static string get_contract(string s) {
            return s == null ? null : s.Trim();
        }
        // 날짜 얻기: a day of 0 or more counts from StartDate; otherwise the stored date is used.
        public static DateTime get_datetime(WindowsFormsApplication1.singleA SingleA, int day, Date date) {
            if (day >= 0) {
                return SingleA.get_date_objects().get_date_object_by_name("StartDate").get_DateTime(0).AddDays(day);
            }
            return date.get_datetime();
        }
    }

    // 기간 (시작, 끝) 키
    public struct int2 {
        public int first, second;
        public int2(int a, int b) {
            first = a;
            second = b;
        }
    }

    // 날짜, 사람, 가중치 키
    public struct date_string {
        public DateTime DT;
        public string name;
        public int weight;
        public date_string(DateTime dt, string name, int weight) {
            DT = dt;
            this.name = name;
            this.weight = weight;
        }
    }

    // 시프트 쌍 (src 다음날 dest)
    public class string2 {
        public string src;
        public string dest;
        public string2(string src, string dest) {
            this.src = src;
            this.dest = dest;
        }
    }
}
