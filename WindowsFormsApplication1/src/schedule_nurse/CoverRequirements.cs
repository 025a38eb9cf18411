/*
 * Reads and writes the cover requirements of a scheduling period's XML.
 * CoverRequirements.make_class parses the DayOfWeekCover and DateSpecificCover elements into
 * Dayofweekcover and Datesepcificcover objects, each holding Cover entries, and make_weight then
 * gives default weights from CoverWeights to bounds that have none of their own. Each class's
 * make_xml_string rebuilds its part of the XML, and the CoverWeights text is appended as it was
 * read. Dayofweekcover also counts, for each period day whose name matches its weekday, the
 * persons whose solution value fits its covers.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace schedule_nurse {
    // 필요 인원 (-1 = 없음, 가중치 0 = 필수)
    public class Cover {
        public string shift;
        public string shiftgroup;
        public string skill;
        public string skillgroup;
        /// <summary>
        /// Set only when a TimePeriod element is read, and written by make_xml_string only when
        /// neither shift nor shiftgroup is set.
        /// </summary>
        public Timeperiod timepriod;
        public int min = -1;
        public int max = -1;
        public int preferred = -1;
        public int min_weight;
        public int max_weight;
        public int preferred_min_weight;
        public int preferred_max_weight;

        /// <summary>
        /// Compares only the Min and Max weights; the preferred weights play no part.
        /// </summary>
        public bool has_different_weight() {
            return min_weight != max_weight;
        }
        // 이 해의 값이 이 필요 인원의 시프트인지
        public bool right_shift(SchedulingPeriod sp, string v) {
            return sp.right_shift(shift, shiftgroup, v);
        }
        // xml을 클래스로
        public void make_class(XmlNode node, SchedulingPeriod sp) {
            // Child elements not named here are ignored, and a non-integer bound or weight makes
            // Convert.ToInt32 throw; Shift text passes through sp.get_shift, while the other names
            // are kept as trimmed text.
            foreach (XmlNode a in node.ChildNodes) {
                string t = a.InnerText.Trim();
                if (a.Name == "Shift") {
                    shift = sp.get_shift(t);
                } else if (a.Name == "ShiftGroup") {
                    shiftgroup = t;
                } else if (a.Name == "Skill") {
                    skill = t;
                } else if (a.Name == "SkillGroup") {
                    skillgroup = t;
                } else if (a.Name == "TimePeriod") {
                    timepriod = new Timeperiod();
                    timepriod.make_class(a, sp);
                } else if (a.Name == "Min") {
                    min = Convert.ToInt32(t);
                    min_weight = get_weight(a);
                } else if (a.Name == "Max") {
                    max = Convert.ToInt32(t);
                    max_weight = get_weight(a);
                } else if (a.Name == "Preferred") {
                    preferred = Convert.ToInt32(t);
                    // Preferred carries a single weight attribute, so both preferred weights start
                    // out equal; make_weight can later set them to different values.
                    preferred_min_weight = preferred_max_weight = get_weight(a);
                }
            }
        }
        // weight 속성 (없으면 0)
        int get_weight(XmlNode a) {
            XmlAttribute w = a.Attributes["weight"];
            return w == null ? 0 : Convert.ToInt32(w.Value);
        }
        // <Min weight="w">n</Min>
        string draw_bound(string tag, int n, int w) {
            // For example, ("Min", 3, 5) gives <Min weight="5">3</Min>, ("Max", 4, 0) gives
            // <Max>4</Max>, and a negative bound gives nothing, so absent bounds are not written.
            if (n < 0) {
                return "";
            }
            return "<" + tag + (w > 0 ? " weight=\"" + w.ToString() + "\"" : "") + ">" + n.ToString() + "</" + tag + ">";
        }
        // xml 코딩
        public string make_xml_string() {
            string s = "<Cover>";
            // Only one of skill and skillgroup is written, and only one of shift, shiftgroup and
            // the time period, in that order of preference.
            if (skill != null) {
                s += "<Skill>" + skill + "</Skill>";
            } else if (skillgroup != null) {
                s += "<SkillGroup>" + skillgroup + "</SkillGroup>";
            }
            if (shift != null) {
                s += "<Shift>" + shift + "</Shift>";
            } else if (shiftgroup != null) {
                s += "<ShiftGroup>" + shiftgroup + "</ShiftGroup>";
            } else if (timepriod != null) {
                // Times are written in 24-hour HH:mm:ss form.
                s += "<TimePeriod><Start>" + timepriod.get_start_datetime().ToString("HH:mm:ss") + "</Start><End>"
                    + timepriod.get_end_datetime().ToString("HH:mm:ss") + "</End></TimePeriod>";
            }
            s += draw_bound("Min", min, min_weight) + draw_bound("Max", max, max_weight);
            // A preferred weight is written only when both preferred weights agree; once
            // make_weight has given them different values, no weight attribute is written.
            s += draw_bound("Preferred", preferred, preferred_min_weight == preferred_max_weight ? preferred_min_weight : 0);
            return s + "</Cover>\r\n";
        }
    }

    // 요일별 필요 인원 (<DayOfWeekCover>)
    public class Dayofweekcover {
        public string day; // Monday ...
        public List<Cover> covers = new List<Cover>();

        // 그 요일마다 시프트가 맞는 사람 수 (option1 이 있으면 그 시프트/그룹)
        public List<string> get_dayofweek_covers_function_values(SchedulingPeriod sp, Solution sol, string target_comment, string special_skill, string special_group, string option1) {
            // Empty filters become null before they reach sp.right_person.
            if (special_skill == "") {
                special_skill = null;
            }
            if (special_group == "") {
                special_group = null;
            }
            List<string> ret = new List<string>();
            // Returns one entry per period day: "" for a day whose name is not day, otherwise a
            // count; if two period days carry this day's name, the list holds two counts and
            // blanks everywhere else.
            for (int d = 0; d < sp.get_days(); d++) {
                if (sp.get_day_name(d) != day) {
                    ret.Add("");
                    continue;
                }
                int n = 0;
                for (int p = 0; p < sp.get_persons(); p++) {
                    if (!sp.right_person(p, special_skill, special_group, d)) {
                        continue;
                    }
                    string v = sol.get_solution_data(p, d);
                    // A non-empty option1 replaces the covers' shifts as the test; without it, a
                    // person counts when any cover's shift matches the value.
                    if (option1 != null && option1.Length >= 1 ? sp.match_check(option1, true, v) : covers.Exists(c => c.right_shift(sp, v))) {
                        n++;
                    }
                }
                ret.Add(n.ToString());
            }
            return ret;
        }
        // xml을 클래스로
        public void make_class(XmlNode node, SchedulingPeriod sp) {
            foreach (XmlNode a in node.ChildNodes) {
                if (a.Name == "Day") {
                    day = a.InnerText.Trim();
                } else if (a.Name == "Cover") {
                    Cover c = new Cover();
                    c.make_class(a, sp);
                    covers.Add(c);
                }
            }
        }
        // xml 코딩
        public string make_xml_string() {
            string s = "<DayOfWeekCover><Day>" + day + "</Day>\r\n";
            foreach (Cover c in covers) {
                s += c.make_xml_string();
            }
            return s + "</DayOfWeekCover>\r\n";
        }
    }

    // 날짜별 필요 인원 (<DateSpecificCover>)
    public class Datesepcificcover {
        public Date date = new Date();
        public int day = -1; // 시작일로부터 N일
        public List<Cover> covers = new List<Cover>();

        // 날짜 얻기
        public DateTime get_datetime(WindowsFormsApplication1.singleA SingleA) {
            return Gloval.get_datetime(SingleA, day, date);
        }
        // xml을 클래스로
        public void make_class(XmlNode node, SchedulingPeriod sp) {
            foreach (XmlNode a in node.ChildNodes) {
                if (a.Name == "Date") {
                    date.make_class(a);
                } else if (a.Name == "Day") {
                    day = Convert.ToInt32(a.InnerText);
                } else if (a.Name == "Cover") {
                    Cover c = new Cover();
                    c.make_class(a, sp);
                    covers.Add(c);
                }
            }
        }
        // xml 코딩
        public string make_xml_string() {
            string s = "<DateSpecificCover>";
            // A non-negative day offset is written in place of the date; the date is written only
            // while day keeps its initial -1.
            if (day >= 0) {
                s += "<Day>" + day.ToString() + "</Day>\r\n";
            } else {
                s += "<Date>" + date.make_xml_string() + "</Date>\r\n";
            }
            foreach (Cover c in covers) {
                s += c.make_xml_string();
            }
            return s + "</DateSpecificCover>\r\n";
        }
    }

    // 필요 인원 목록 (<CoverRequirements>, 가중치는 <CoverWeights>)
    public class CoverRequirements {
        public List<Dayofweekcover> dayofweekcover = new List<Dayofweekcover>();
        public List<Datesepcificcover> datespecificcover = new List<Datesepcificcover>();
        /// <summary>
        /// Null when make_weight never ran, in which case it adds nothing to make_xml_string's
        /// output.
        /// </summary>
        string cover_weights; // 읽은 <CoverWeights> (다시 쓰기용)

        // 요일 이름 목록 (열 함수 이름)
        public List<string> get_dayofweek_covers() {
            List<string> ret = new List<string>();
            // Distinct day names, in the order they first appear.
            foreach (Dayofweekcover dw in dayofweekcover) {
                if (!ret.Contains(dw.day)) {
                    ret.Add(dw.day);
                }
            }
            return ret;
        }
        public Dayofweekcover get_dayofweekcover(string target_comment) {
            // Returns the first match, or null when no entry has that day.
            return dayofweekcover.Find(dw => dw.day == target_comment);
        }
        // xml을 클래스로
        public void make_class(XmlNode node, SchedulingPeriod sp) {
            foreach (XmlNode a in node.ChildNodes) {
                if (a.Name == "DayOfWeekCover") {
                    Dayofweekcover dw = new Dayofweekcover();
                    dw.make_class(a, sp);
                    dayofweekcover.Add(dw);
                } else if (a.Name == "DateSpecificCover") {
                    Datesepcificcover dc = new Datesepcificcover();
                    dc.make_class(a, sp);
                    datespecificcover.Add(dc);
                }
            }
        }
        // <CoverWeights> 를 아직 가중치가 없는 필요 인원에 적용
        public void make_weight(XmlNode node) {
            // Must run after make_class, since it reaches only the covers already in the two
            // lists; a missing weight element leaves its default at 0.
            cover_weights = node.OuterXml + "\r\n";
            int pref_over = 0, pref_under = 0, min_under = 0, max_over = 0;
            foreach (XmlNode a in node.ChildNodes) {
                if (a.Name == "PrefOverStaffing") {
                    pref_over = Convert.ToInt32(a.InnerText);
                } else if (a.Name == "PrefUnderStaffing") {
                    pref_under = Convert.ToInt32(a.InnerText);
                } else if (a.Name == "MinUnderStaffing") {
                    min_under = Convert.ToInt32(a.InnerText);
                } else if (a.Name == "MaxOverStaffing") {
                    max_over = Convert.ToInt32(a.InnerText);
                }
            }
            List<Cover> all = new List<Cover>();
            dayofweekcover.ForEach(dw => all.AddRange(dw.covers));
            datespecificcover.ForEach(dc => all.AddRange(dc.covers));
            foreach (Cover c in all) {
                // Only bounds that are present and still have weight 0 take a default; e.g. with
                // PrefOverStaffing 10, a cover with preferred 2 and no weight gets
                // preferred_max_weight 10, while a cover with min -1 keeps min_weight 0. An
                // explicit weight="0" is filled in the same way.
                if (c.preferred >= 0 && c.preferred_max_weight == 0) {
                    c.preferred_max_weight = pref_over;
                }
                if (c.preferred >= 0 && c.preferred_min_weight == 0) {
                    c.preferred_min_weight = pref_under;
                }
                if (c.min >= 0 && c.min_weight == 0) {
                    c.min_weight = min_under;
                }
                if (c.max >= 0 && c.max_weight == 0) {
                    c.max_weight = max_over;
                }
            }
        }
        // xml 코딩 (읽은 <CoverWeights> 도 뒤에)
        public string make_xml_string() {
            string s = "<CoverRequirements>\r\n";
            foreach (Dayofweekcover dw in dayofweekcover) {
                s += dw.make_xml_string();
            }
            foreach (Datesepcificcover dc in datespecificcover) {
                s += dc.make_xml_string();
            }
            // The CoverWeights element is appended after the closing tag, exactly as it was read.
            return s + "</CoverRequirements>\r\n" + cover_weights;
        }
    }
}
