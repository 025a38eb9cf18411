/*
 * Loads and writes named date sets from XML: a DateType lists explicit dates, and a DateTypesGroup
 * lists DateType IDs whose dates are collected through the scheduling period's date-type table.
 * Both read an optional ID attribute plus matching child elements in make_class and write the same
 * element shape back in make_xml_string.
 */
using System.Collections.Generic;
using System.Xml;

namespace schedule_nurse {
    // 날짜 종류: <DateType ID="x"><Date>yyyy-MM-dd</Date>…</DateType>
    public class DateType {
        public string id;
        public List<Date> dates = new List<Date>();

        public void get_dates(ref List<Date> Dates) {
            // Appends rather than replaces, so a caller can gather dates from several types into
            // one list.
            Dates.AddRange(dates);
        }
        public bool daytype_match(SchedulingPeriod sp, int day) {
            // True when any stored date, turned into a day index by sp.day_selection, equals day;
            // an empty date list never matches.
            return dates.Exists(d => sp.day_selection(d) == day);
        }
        // xml을 클래스로
        public void make_class(XmlNode node) {
            XmlAttribute a_id = node.Attributes["ID"];
            if (a_id != null) {
                id = a_id.Value;
            }
            // Children with other names are ignored, and each Date child becomes its own entry, in
            // document order.
            foreach (XmlNode a in node.ChildNodes) {
                if (a.Name == "Date") {
                    Date d = new Date();
                    d.make_class(a);
                    dates.Add(d);
                }
            }
        }
        // xml 코딩
        public string make_xml_string() {
            string s = "<DateType ID=\"" + id + "\">";
            foreach (Date d in dates) {
                s += "<Date>" + d.make_xml_string() + "</Date>";
            }
            return s + "</DateType>\r\n";
        }
    }

    // 날짜 종류 그룹: <DateTypesGroup ID="g"><DateTypeID>x</DateTypeID>…</DateTypesGroup>
    public class DateTypesGroup {
        public string id;
        public List<string> datetype_ids = new List<string>();

        public void get_dates(SchedulingPeriod sp, ref List<Date> Dates) {
            // Without a date-type table in the period there is nothing to resolve, so Dates is
            // left untouched.
            if (sp.datetypes == null) {
                return;
            }
            foreach (string dt in datetype_ids) {
                // Each listed ID is passed to sp.datetypes together with the same list, so the
                // results of all IDs accumulate in Dates.
                sp.datetypes.get_dates(sp, dt, ref Dates);
            }
        }
        // xml을 클래스로
        public void make_class(XmlNode node) {
            XmlAttribute a_id = node.Attributes["ID"];
            if (a_id != null) {
                id = a_id.Value;
            }
            foreach (XmlNode a in node.ChildNodes) {
                if (a.Name == "DateTypeID") {
                    // IDs are trimmed so whitespace around the element text does not affect the
                    // lookup.
                    datetype_ids.Add(a.InnerText.Trim());
                }
            }
        }
        // xml 코딩
        public string make_xml_string() {
            string s = "<DateTypesGroup ID=\"" + id + "\">";
            foreach (string dt in datetype_ids) {
                s += "<DateTypeID>" + dt + "</DateTypeID>";
            }
            return s + "</DateTypesGroup>\r\n";
        }
    }
}
