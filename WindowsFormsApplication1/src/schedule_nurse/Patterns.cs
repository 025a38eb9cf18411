/*
 * Models pattern-count rules from a contract's XML: a Match_ bounds, through an optional Min and
 * Max, on how many days within a day region a person's shifts follow any of its Patterns, where a
 * Pattern is a start condition plus one shift test per consecutive day. The same structures serve
 * two paths: match_at and get_pattern_function_values check an existing Solution and report
 * counts, while draw_constraint and draw_soft_constraint emit solver expression text built from
 * $And, $Inv, $Or and $SeqLE. A Min or Max weight of zero makes the Match_ hard; a positive weight
 * sends it to the soft path for that weight. Patterns holds one contract's Match_ list and
 * forwards each call to every entry.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace schedule_nurse {
    // 최소 횟수 (가중치 0 = 필수)
    public class Min {
        public int count;
        /// <summary>
        /// Zero, also the value when no Weight element is present, means required; positive values
        /// are written out and group soft constraints.
        /// </summary>
        public double weight;
        public string label;

        // xml을 클래스로
        public void make_class(XmlNode node) {
            foreach (XmlNode a in node.ChildNodes) {
                if (a.Name == "Count") {
                    // Convert.ToInt32 throws on non-numeric text, so a malformed Count stops
                    // loading.
                    count = Convert.ToInt32(a.InnerText);
                } else if (a.Name == "Weight") {
                    // The invariant culture makes 1.5 parse the same whatever the machine's
                    // decimal separator.
                    weight = Convert.ToDouble(a.InnerText, CultureInfo.InvariantCulture);
                } else if (a.Name == "Label") {
                    label = a.InnerText;
                }
            }
        }
        // xml 코딩: <Min> 또는 <Max>
        public string make_xml_string() {
            // The runtime type name supplies the tag, so a Max instance writes <Max> from the same
            // code that writes <Min>.
            string tag = GetType().Name;
            string s = "<" + tag + "><Count>" + count.ToString() + "</Count>";
            // A zero weight is omitted and reads back as zero, so the hard/soft distinction
            // survives a save and reload.
            if (weight > 0) {
                s += "<Weight>" + weight.ToString(CultureInfo.InvariantCulture) + "</Weight>";
            }
            if (label != null) {
                // Label is free text and is escaped; Count and Weight are numbers and need no
                // escaping.
                s += "<Label>" + System.Security.SecurityElement.Escape(label) + "</Label>";
            }
            return s + "</" + tag + ">";
        }
    }

    // 최대 횟수
    public class Max : Min {
    }

    // 패턴: 시작 조건 + 날마다의 시프트
    public class Pattern {
        /// <summary>
        /// SHIFT and NOT_SHIFT compare against one shift name; the GROUP forms test through
        /// sp.right_shift; the NOT_ forms invert the per-day result.
        /// </summary>
        public enum Type { SHIFT, NOT_SHIFT, SHIFT_GROUP, NOT_GROUP }
        public class Shift_Property {
            public Type type;
            public string shift; // "-" 휴무, "$" 근무, "*" 무엇이든
        }
        /// <summary>
        /// -1 means no fixed day offset; fits then falls back to startdate and then to startday.
        /// </summary>
        public int start = -1; // 시작일로부터 N일
        public Date startdate = new Date();
        public string startday = ""; // Monday ...
        public List<Shift_Property> shifts = new List<Shift_Property>();

        // 이 날 시작할 수 있는지 (시작 조건과 기간 안)
        public bool fits(SchedulingPeriod sp, int day) {
            // The whole pattern must lie inside the period: with 28 days and a 3-day pattern, day
            // 25 fits (25+3=28) but day 26 does not (29>28).
            if (day + shifts.Count > sp.get_days()) {
                return false;
            }
            // Start conditions are checked in priority order, a day offset, then a calendar date,
            // then a weekday name; with none set, every in-range day fits.
            if (start != -1) {
                return day == start;
            }
            if (startdate.has_date_indication()) {
                return day == sp.day_selection(startdate);
            }
            return startday.Length == 0 || sp.get_day_name(day) == startday;
        }
        // 해에서 이 날부터 패턴이 맞는지
        public bool match_at(SchedulingPeriod sp, Solution sol, int person, int day) {
            if (!fits(sp, day)) {
                return false;
            }
            for (int k = 0; k < shifts.Count; k++) {
                Shift_Property p = shifts[k];
                string v = sol.get_solution_data(person, day + k);
                // Unassigned cells and both off markers, Y and -, all count as off for the - and $
                // wildcards.
                bool off = v == "Y" || v == "-" || v == "";
                bool b;
                if (p.shift == "*") {
                    b = true;
                } else if (p.shift == "-") {
                    b = off;
                } else if (p.shift == "$") {
                    b = !off;
                } else if (p.type == Type.SHIFT || p.type == Type.NOT_SHIFT) {
                    b = p.shift == v;
                } else {
                    // Group entries delegate to sp.right_shift with the group name and the
                    // solution's value for that day.
                    b = sp.right_shift(null, p.shift, v);
                }
                if (p.type == Type.NOT_SHIFT || p.type == Type.NOT_GROUP) {
                    b = !b;
                }
                // One failing day rejects the pattern at this start day; remaining days are not
                // checked.
                if (!b) {
                    return false;
                }
            }
            return true;
        }
        // 이 날부터의 패턴 식: $And(X[2][5][_D],$Inv(X[2][6][_Y]))
        public string draw_element(SchedulingPeriod sp, int person, int day) {
            string s = "$And(";
            int n = 0;
            for (int k = 0; k < shifts.Count; k++) {
                Shift_Property p = shifts[k];
                // Days marked * add no term.
                if (p.shift == "*") {
                    continue;
                }
                string e;
                if (p.shift == "-" || p.shift == "$") {
                    // Both - and $ use the off-state element; $ (worked) becomes its negation in
                    // the next step.
                    e = sp.draw_shift_label("-", person, day + k);
                } else {
                    e = sp.draw_shift_label(p.shift, person, day + k, p.type == Type.SHIFT_GROUP || p.type == Type.NOT_GROUP);
                }
                // $ is always wrapped in $Inv, - never is, and any other shift is wrapped only
                // under NOT_SHIFT or NOT_GROUP.
                if (p.shift == "$" || (p.shift != "-" && (p.type == Type.NOT_SHIFT || p.type == Type.NOT_GROUP))) {
                    e = "$Inv(" + e + ")";
                }
                // n counts emitted terms rather than days, so commas go only between terms even
                // when * days are skipped.
                s += (n++ == 0 ? "" : ",") + e;
            }
            return s + ")";
        }

        // xml을 클래스로
        public void make_class(XmlNode node, SchedulingPeriod sp) {
            foreach (XmlNode a in node.ChildNodes) {
                string t = a.InnerText.Trim();
                if (a.Name == "Start") {
                    start = Convert.ToInt32(t);
                } else if (a.Name == "StartDate") {
                    startdate.make_class(a);
                } else if (a.Name == "StartDay") {
                    startday = t;
                } else if (a.Name == "Shift" || a.Name == "NotShift" || a.Name == "ShiftGroup" || a.Name == "NotGroup") {
                    Shift_Property p = new Shift_Property();
                    p.type = a.Name == "Shift" ? Type.SHIFT : a.Name == "NotShift" ? Type.NOT_SHIFT
                        : a.Name == "ShiftGroup" ? Type.SHIFT_GROUP : Type.NOT_GROUP;
                    // Wildcard symbols are kept as written; any other text is resolved through
                    // sp.get_shift while loading.
                    p.shift = (t == "-" || t == "$" || t == "*") ? t : sp.get_shift(t);
                    shifts.Add(p);
                }
            }
        }
        // xml 코딩
        public string make_xml_string() {
            string s = "<Pattern>";
            // Only one start condition is written, in the same priority fits uses, so any
            // lower-priority condition is dropped on save.
            if (start != -1) {
                s += "<Start>" + start.ToString() + "</Start>";
            } else if (startdate.has_date_indication()) {
                s += "<StartDate>" + startdate.make_xml_string() + "</StartDate>";
            } else if (startday.Length >= 1) {
                s += "<StartDay>" + startday + "</StartDay>";
            }
            foreach (Shift_Property p in shifts) {
                string tag = p.type == Type.SHIFT ? "Shift" : p.type == Type.NOT_SHIFT ? "NotShift"
                    : p.type == Type.SHIFT_GROUP ? "ShiftGroup" : "NotGroup";
                s += "<" + tag + ">" + p.shift + "</" + tag + ">";
            }
            return s + "</Pattern>\r\n";
        }
    }

    // 패턴 횟수 제약 (<Match>)
    public class Match_ {
        public Min min;
        public Max max;
        public int region_start = -1;
        public int region_end = -1; // -1 = 마지막 날
        public List<Pattern> patterns = new List<Pattern>();
        public string comment; // 화면 표시와 검색 키

        bool in_region(SchedulingPeriod sp, int day) {
            // Unset bounds cover the whole period; e.g. start 3 and end 6 accept days 3 to 6
            // inclusive, and days at or past get_days() are rejected even if region_end is larger.
            return day >= Math.Max(region_start, 0) && (region_end == -1 || day <= region_end) && day < sp.get_days();
        }
        /// <summary>
        /// A day counts once even when several patterns match there.
        /// </summary>
        bool match_at(SchedulingPeriod sp, Solution sol, int person, int day) {
            foreach (Pattern p in patterns) {
                if (p.match_at(sp, sol, person, day)) {
                    return true;
                }
            }
            return false;
        }
        // 이 날의 패턴 식 (맞는 패턴이 없으면 "")
        string draw_day(SchedulingPeriod sp, int person, int day) {
            string s = "";
            foreach (Pattern p in patterns) {
                if (p.fits(sp, day)) {
                    s += (s.Length == 0 ? "" : ",") + p.draw_element(sp, person, day);
                }
            }
            // Alternatives are joined with $Or; a day on which no pattern can start yields an
            // empty string so callers can skip it.
            return s.Length == 0 ? "" : "$Or(" + s + ")";
        }
        double get_weight() {
            // Min's weight takes precedence; with no Min the weight comes from max, so every
            // Match_ reaching here needs at least one of the two.
            return min != null ? min.weight : max.weight;
        }

        // 사람마다 기간 안에서 패턴이 맞은 날 수, 범위를 벗어나면 ×
        public List<string> get_pattern_function_values(SchedulingPeriod sp, Solution sol, string option1) {
            List<string> ret = new List<string>();
            for (int p = 0; p < sp.get_persons(); p++) {
                // People whose contract lacks this Match_ get an empty cell so the list stays
                // indexed by person.
                if (!sp.person_has_this_match(p, this)) {
                    ret.Add("");
                    continue;
                }
                int n = 0;
                for (int d = 0; d < sp.get_days(); d++) {
                    if (in_region(sp, d) && match_at(sp, sol, p, d)) {
                        n++;
                    }
                }
                // Example: Min 2 and Max 4 with five matching days gives 5×; three matching days
                // gives 3.
                bool bad = (max != null && n > max.count) || (min != null && n < min.count);
                ret.Add(n.ToString() + (bad ? "×" : ""));
            }
            return ret;
        }
        public void scan_weights(SortedSet<double> set) {
            if (min != null && min.weight > 0) {
                set.Add(min.weight);
            }
            if (max != null && max.weight > 0) {
                set.Add(max.weight);
            }
        }
        public void scan_weights(ref List<int> list) {
            foreach (Min m in new Min[] { min, max }) {
                // Weights are truncated to int, so 1.5 and 1 end up as the single entry 1; values
                // already in the list are skipped.
                if (m != null && m.weight > 0 && !list.Contains((int)m.weight)) {
                    list.Add((int)m.weight);
                }
            }
        }
        // 필수 제약: $SeqLE(min,max,0,날마다의 식);
        public string draw_constraint(SchedulingPeriod sp, int person) {
            // Only hard (weight 0) rules for people holding this Match_ are emitted here; weighted
            // ones go through draw_soft_constraint.
            if (get_weight() > 0 || !sp.person_has_this_match(person, this)) {
                return "";
            }
            // Missing bounds default to 0 and the period length; e.g. Max 3 alone over 30 days
            // starts $SeqLE(0,3,0 and Min 2 alone starts $SeqLE(2,30,0.
            string s = "$SeqLE(" + (min != null ? min.count : 0).ToString() + "," + (max != null ? max.count : sp.get_days()).ToString() + ",0";
            for (int d = 0; d < sp.get_days(); d++) {
                // Days outside the region or where no pattern fits contribute no term.
                string e = in_region(sp, d) ? draw_day(sp, person, d) : "";
                if (e.Length >= 1) {
                    s += "," + e;
                }
            }
            // The label trails the expression as a // comment in the generated text.
            return s + ");//" + comment + "\r\n";
        }
        // 가중치 W 인 제약의 이 날 식 (i3: 이미 쓴 항 수)
        public string draw_soft_constraint(SchedulingPeriod sp, int W, int person, int day, ref int i1, ref int i2, ref int i3) {
            // Emits only when this Match_'s weight equals W exactly; i1 and i2 pass through
            // unchanged.
            if (get_weight() != W || W <= 0 || !in_region(sp, day) || !sp.person_has_this_match(person, this)) {
                return "";
            }
            string e = draw_day(sp, person, day);
            if (e.Length == 0) {
                return "";
            }
            // i3 is shared across calls, so the leading comma depends on whether any earlier call
            // already wrote a term into the same list.
            return (i3++ != 0 ? "," : "") + e;
        }

        // xml을 클래스로
        public void make_class(XmlNode node, SchedulingPeriod sp) {
            foreach (XmlNode a in node.ChildNodes) {
                if (a.Name == "Min") {
                    min = new Min();
                    min.make_class(a);
                } else if (a.Name == "Max") {
                    max = new Max();
                    max.make_class(a);
                } else if (a.Name == "RegionStart") {
                    region_start = Convert.ToInt32(a.InnerText);
                } else if (a.Name == "RegionEnd") {
                    region_end = Convert.ToInt32(a.InnerText);
                } else if (a.Name == "Pattern") {
                    Pattern p = new Pattern();
                    p.make_class(a, sp);
                    patterns.Add(p);
                }
            }
            // The comment used by get_patterns as a lookup key comes from Max's label first, then
            // Min's; it stays null when neither has a label.
            comment = max != null && max.label != null ? max.label : min != null ? min.label : null;
        }
        // xml 코딩
        public string make_xml_string() {
            string s = "<Match>\r\n";
            if (min != null) {
                s += min.make_xml_string() + "\r\n";
            }
            if (max != null) {
                s += max.make_xml_string() + "\r\n";
            }
            if (region_start != -1) {
                s += "<RegionStart>" + region_start.ToString() + "</RegionStart>";
            }
            if (region_end != -1) {
                s += "<RegionEnd>" + region_end.ToString() + "</RegionEnd>";
            }
            foreach (Pattern p in patterns) {
                s += p.make_xml_string();
            }
            return s + "</Match>\r\n";
        }
    }

    // 계약의 패턴 목록 (<Patterns>)
    public class Patterns {
        public List<Match_> array = new List<Match_>();

        public void scan_weights(ref List<int> weight_list) {
            foreach (Match_ m in array) {
                m.scan_weights(ref weight_list);
            }
        }
        public void scan_weights(SortedSet<double> weight_set) {
            foreach (Match_ m in array) {
                m.scan_weights(weight_set);
            }
        }
        public bool has_this_match(Match_ match) {
            // Match_ does not override Equals, so only the same object instance counts as
            // contained.
            return array.Contains(match);
        }
        public Match_ get_patterns(string comment) {
            // Returns the first Match_ with that comment or null; a null key finds the first
            // unlabeled entry.
            return array.Find(m => m.comment == comment);
        }
        public void get_pattern_comments(ref List<string> pattern_comments) {
            foreach (Match_ m in array) {
                // Unlabeled and empty-labeled entries are left out.
                if (m.comment != null && m.comment.Length >= 1) {
                    pattern_comments.Add(m.comment);
                }
            }
        }
        public string draw_constraint(SchedulingPeriod sp, int person) {
            string s = "";
            foreach (Match_ m in array) {
                // Entries that are weighted or do not apply to this person contribute empty
                // strings.
                s += m.draw_constraint(sp, person);
            }
            return s;
        }
        public string draw_soft_constraint(SchedulingPeriod sp, int W, int person, int day, ref int i1, ref int i2, ref int i3) {
            string s = "";
            foreach (Match_ m in array) {
                // The ref counters thread through every entry, so terms from different Match_
                // objects share one comma-separated list.
                s += m.draw_soft_constraint(sp, W, person, day, ref i1, ref i2, ref i3);
            }
            return s;
        }
        // xml을 클래스로
        public void make_class(XmlNode node, SchedulingPeriod sp) {
            foreach (XmlNode a in node.ChildNodes) {
                if (a.Name == "Match") {
                    Match_ m = new Match_();
                    m.make_class(a, sp);
                    array.Add(m);
                }
            }
        }
        // xml 코딩
        public string make_xml_string() {
            string s = "<Patterns>\r\n";
            foreach (Match_ m in array) {
                s += m.make_xml_string();
            }
            return s + "</Patterns>\r\n";
        }
    }
}
