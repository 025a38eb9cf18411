/*
 * Holds a calendar date as separate year, month and day fields, and converts between that form,
 * DateTime and the yyyy-MM-dd text used in the XML files. Writing and reading back round-trip only
 * for set dates: an unset date writes as an empty string, and text that cannot be parsed leaves
 * the fields as they were.
 */
using System;
using System.Globalization;
using System.Xml;

namespace schedule_nurse {
    // 날짜 (0 = 미설정)
    public class Date {
        public int year;
        public int month;
        public int day;

        public Date() {
        }
        public Date(DateTime dt) {
            set_DateTime(dt);
        }
        void set_DateTime(DateTime dt) {
            year = dt.Year;
            month = dt.Month;
            day = dt.Day;
        }
        // 날짜가 설정되었는지
        public bool has_date_indication() {
            // All three parts must be positive, so a default-constructed Date, with all zeros,
            // reports as unset.
            return year > 0 && month > 0 && day > 0;
        }
        public DateTime get_datetime() {
            if (!has_date_indication()) {
                // Unset dates map to DateTime.MinValue instead of reaching the DateTime
                // constructor with zero parts.
                return DateTime.MinValue;
            }
            return new DateTime(year, month, day);
        }
        // 날짜 문자열 설정 (yyyy-MM-dd 또는 현재 문화권 형식), 읽을 수 없으면 그대로
        public void set_Date(string s) {
            DateTime dt;
            // The invariant yyyy-MM-dd form is tried first so text from make_xml_string reads back
            // identically on any culture; the culture-dependent parse is only a fallback.
            if (DateTime.TryParseExact(s.Trim(), "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out dt)
                || DateTime.TryParse(s, out dt)) {
                set_DateTime(dt);
            }
        }
        // xml을 클래스로
        public void make_class(XmlNode node) {
            set_Date(node.InnerText);
        }
        // xml 코딩 (내용만)
        public string make_xml_string() {
            if (!has_date_indication()) {
                return "";
            }
            return get_datetime().ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }
    }
}
