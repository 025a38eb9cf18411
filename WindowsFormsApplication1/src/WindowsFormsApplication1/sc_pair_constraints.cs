/*
 * Defines pair rules for shift schedules in three nested, serializable layers: pair_constraints
 * holds pages (pair_constraints_group), and each page holds pair_constraint rows that relate a
 * person property A to a person property B on a set of days. The outer layers fan calls out to
 * their members and skip anything unused or unnamed. Each row validates its names against singleA
 * (eval_macro), registers its soft level (get_solving_parameters), publishes its column name and
 * computes one result column of per-day or per-phase marks from the assignment arrays. Column
 * names take the form group.name, and the top-level calc_result_column merges every page's column,
 * with later non-empty entries overriding earlier ones.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.Collections.Specialized;
using System.Resources;
using ExtensionMethods;

namespace WindowsFormsApplication1
{
    /// <summary>
    /// One row of a pair rule. Rows built with an empty name get use set to false, and the
    /// evaluation, listing and result methods return early for an unused or unnamed row.
    /// </summary>
    [Serializable]
    public class pair_constraint
    {
        /// <summary>
        /// When true, results are computed per day phase for the first person of each property set;
        /// when false, they are computed per day using the shift types and operators below.
        /// </summary>
        public bool phase_mode;
        /// <summary>
        /// Number of positions to shift within the sorted day set for side B. For example, days
        /// {2,5,9} with offset 1 pair day 5 for A with day 9 for B.
        /// </summary>
        public int dayoffset;
        /// <summary>
        /// 0 makes the row a prohibition, where a match is marked NG; any other value makes it a
        /// request evaluated with the operators.
        /// </summary>
        public int constraint_type;
        /// <summary>
        /// Level 0 leaves the row out of the solving parameters and displays as empty text.
        /// </summary>
        public int soft_constraint_level;
        public string phase_str = "";
        public string name = "PairConstraint";
        public string def_name = "";
        public bool use = true;
        public string shift_typeA = "";
        public string shift_typeB = "";
        public string day_type = "";
        public string staff_property_typeA = "";
        public string staff_property_typeB = "";
        /// <summary>
        /// AND or OR in prohibition mode; in request mode these fields may also hold &gt;=n, &lt;=n
        /// or &gt;=n&lt;=m, which op_match parses.
        /// </summary>
        public string operatorA = "";
        public string operatorB = "";

        /// <summary>
        /// Builds a phase-mode prohibition row from a table entry. A and s2.first are the two
        /// person properties, and their concatenation becomes the name, which is not stripped of
        /// whitespace here. s2.second is the soft level: int.TryParse writes 0 on failure, so
        /// unparsable text gives level 0, while a negative number is ignored and leaves the default
        /// 0. For example, "2" gives level 2. day_type becomes the text of the String1thismonth
        /// resource.
        /// </summary>
        public pair_constraint(string A, string2 s2, ResourceManager rm)
        {
            string B = s2.first;
            string cnt = s2.second;

            phase_mode = true;
            def_name = A + B;
            staff_property_typeA = A;
            staff_property_typeB = B;
            int level = -1;
            int.TryParse(cnt, out level);
            if (level >= 0) soft_constraint_level = level;
            day_type = rm.GetString("String1thismonth");
            constraint_type = 0;
        }


        /// <summary>
        /// A name that is empty after whitespace removal produces a disabled row; the blank slots
        /// created by pair_constraints_group.initialize are made this way.
        /// </summary>
        public pair_constraint(string def_name_, bool phase_mode_ = false) 
        {
            phase_mode = phase_mode_;
            def_name = def_name_.RemoveWhitespace();
            if (def_name == "") use = false;
        }

        /// <summary>
        /// Exact, case-sensitive match against a name whose group prefix has already been removed.
        /// A disabled row never matches, even when its name equals s.
        /// </summary>
        public bool check_constraint(string s)
        {
            if (!use) return false;

            if (def_name == s)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Only turns a null phase_str into an empty string; the singleA argument is not read.
        /// </summary>
        public void maintenance(singleA SingleA)
        {
            if (phase_str == null)
            {
                phase_str = "";
            }
        }

        /// <summary>
        /// For example, level 3 gives "3", and level 0 gives empty text rather than "0".
        /// </summary>
        public string get_soft_constraint_level_as_string()
        {
            if (soft_constraint_level == 0) return "";

            return soft_constraint_level.ToString();
        }

        /// <summary>
        /// Makes sure each soft level used by an active rule has a "pair" entry with value 3. An
        /// entry that already exists is kept, so several rules on one level share it.
        /// </summary>
        public void get_solving_parameters(Dictionary<int, Dictionary<string, sw_int>> map)
        {
            if (!use) return;
            if (def_name == "") return;
            if (soft_constraint_level == 0) return;

            if (map.ContainsKey(soft_constraint_level))
            {
                if (!map[soft_constraint_level].ContainsKey("pair"))
                {
                    map[soft_constraint_level]["pair"] = new sw_int() { value = 3 };
                }
            }
            else
            {
                map[soft_constraint_level] = new Dictionary<string, sw_int>();
                map[soft_constraint_level]["pair"] = new sw_int() { value = 3 };
            }
        }

        /// <summary>
        /// Checks, in this order, that the day property and both person properties exist in SingleA
        /// and, outside phase mode, that both shift types resolve to a non-empty shift set. The
        /// first missing one raises a FormatException whose message is built from localized
        /// resource strings around the offending name and def_name. On success nothing is returned
        /// or changed.
        /// </summary>
        public void eval_macro(singleA SingleA, ResourceManager rm)
        {
            if (!use) return;
            if (def_name == "") return;

            if (SingleA.get_property_days(day_type) == null)
            {
                string s = day_type + " " + rm.GetString("in");
                s += " " + rm.GetString("pairconstraint") + " "
                    + def_name + " " + rm.GetString("isnotdefinedindayssection");

                throw new FormatException(s);
            }

            if (SingleA.get_property_persons(staff_property_typeA) == null)
            {
                string s = staff_property_typeA + " " + rm.GetString("in");
                s += " " + rm.GetString("pairnconstraint") + " "
                    + def_name + " " + rm.GetString("isnotdefinedingroupproperties");

                throw new FormatException(s);
            }

            if (SingleA.get_property_persons(staff_property_typeB) == null)
            {
                string s = staff_property_typeB + " " + rm.GetString("in");
                s += " " + rm.GetString("pairnconstraint") + " "
                    + def_name + " " + rm.GetString("isnotdefinedingroupproperties");

                throw new FormatException(s);
            }

            if (!phase_mode)
            {
                SortedSet<int> P = SingleA.get_property_shifts(shift_typeA);
                // An empty shift set is rejected in the same way as a missing one.
                if (P == null || P.Count == 0)
                {
                    string s = shift_typeA + " " + rm.GetString("in");
                    s += " " + rm.GetString("pairconstraint") + " "
                        + def_name + " " + rm.GetString("isnotdefinedinshiftsection");

                    throw new FormatException(s);
                }

                P = SingleA.get_property_shifts(shift_typeB);
                if (P == null || P.Count == 0)
                {
                    string s = shift_typeB + " " + rm.GetString("in");
                    s += " " + rm.GetString("pairconstraint") + " "
                        + def_name + " " + rm.GetString("isnotdefinedinshiftsection");

                    throw new FormatException(s);
                }
            }
        }

        /// <summary>
        /// Appends the qualified column name; for example, group P1 and row AB give P1.AB.
        /// </summary>
        public void get_active_column_constraints(StringCollection SC, string group_name)
        {
            if (!use) return;
            if (def_name == "") return;

            SC.Add(group_name + "." + def_name);
        }

        /// <summary>
        /// For every active row, records one pair of (group name with trailing dot, day property)
        /// under the row's name, so pair_constraints can detect a name used by several rows.
        /// </summary>
        public void get_active_column_constraints_with_group_property(Dictionary<string, List<string2>> dic, string group_name)
        {
            if (!use) return;
            if (def_name == "") return;


            if (!dic.ContainsKey(def_name))
            {
                dic[def_name] = new List<string2>();
            }
            
            dic[def_name].Add(new string2(group_name + ".", day_type));
        }


        /// <summary>
        /// Returns the element at position idx by walking the sorted set in ascending order, or -1
        /// when idx is outside 0..Count-1; callers treat -1 as "no such day".
        /// </summary>
        private int get_value(SortedSet<int> P, int idx)
        {
            if (idx < 0) return -1;
            if (idx >= P.Count) return -1;

            int i = 0;
            foreach (int v in P)
            {
                if (i == idx)
                {
                    return v;
                }
                i++;
            }

            throw new InvalidOperationException("get_value in sc_nurse.cs");
        }
        /// <summary>
        /// Decides whether match_counter people out of a group of property_persons satisfy op. AND
        /// needs everyone, OR needs at least one, and &gt;=n, &lt;=n and &gt;=n&lt;=m compare the
        /// count against bounds read from the text. For "&gt;=2&lt;=4", idx1 is 0 and idx2 is 3, so
        /// len2 = 3-1-2+1 = 1 reads "2", and the text after idx2+2 reads "4", which accepts counts
        /// 2 to 4. Bounds that fail to parse become 0, and any other operator text matches nothing.
        /// </summary>
        private bool op_match(string op, int property_persons, int match_counter)
        {
            if (op == "AND")
            {
                if (property_persons == match_counter)
                {
                    return true;
                }
                else       
                {
                    return false;
                }
            }
            else if (op == "OR")
            {
                if (match_counter >= 1)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else if (op.Contains(">=") && !op.Contains("<="))
            {
                int i;

                // The bound is the text after the first two characters, so ">=3" yields 3.
                int.TryParse(op.Substring(2), out i);

                if (match_counter >= i)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else if (op.Contains("<=") && !op.Contains(">="))
            {
                int i;

                int.TryParse(op.Substring(2), out i);

                if (match_counter <= i)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else if (op.Contains(">=") && op.Contains("<="))
            {
                int idx1 = op.IndexOf(">=");
                int idx2 = op.IndexOf("<=");
                int len2 = idx2 - 1 - (idx1 + 2) + 1;
                int i1;
                int i2;

                int.TryParse(op.Substring(idx1 + 2, len2), out i1);
                int.TryParse(op.Substring(idx2 + 2), out i2);

                if (match_counter <= i2 && match_counter >= i1)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 内部実装  target_cmd　は macro の def_name に対応させる。  option_cmd は　各処理系のオプション的な使い方を期待。
        /// </summary>
        public StringCollection calc_result_column(string group_name, string target_cmd, string option_cmd, List<List<ShiftLevel>> rarray, List<List<ShiftLevel>> sarray, singleA SingleA)
        {
            // Responds only to its own name, either qualified as group.name or bare. Any other
            // target returns null, so the page moves on to its next row.
            if (!use) return null;

            if (def_name == "") return null;

            if (group_name + "." + def_name != target_cmd && def_name != target_cmd) return null;

            SortedSet<int> P1 = SingleA.get_property_persons(staff_property_typeA);
            SortedSet<int> P2 = SingleA.get_property_persons(staff_property_typeB);
            SortedSet<int> days = SingleA.get_property_days(day_type);
            
            // True for prohibitions (constraint_type 0), false for requests.
            bool const_or_request = constraint_type == 0;

            // Phase mode produces one entry per active day phase and compares only the first,
            // lowest-numbered, person of each property set.
            if (phase_mode)
            {
                StringCollection result = new StringCollection();

                int phases_per_day = SingleA.get_phases().get_phases_per_day();
                int person1 = -1;
                int person2 = -1;
                foreach (var p1 in P1) {
                    person1 = p1;
                    break;
                }                
                foreach (var p2 in P2) {
                    person2 = p2;
                    break;
                }

                int phases = SingleA.get_active_day_phases();

                for (int dp = 0; dp < phases; dp++)
                {
                    // dp counts phases across days; with 3 phases per day, dp 7 is day 2, phase 1.
                    int dy = dp / phases_per_day;

                    // Phases on days outside day_type stay empty, so the top-level merge keeps
                    // other pages' marks there.
                    if (!days.Contains(dy))
                    {
                        result.Add("");
                        continue;
                    }

                    int phase = dp % phases_per_day;
                    string phase_name = SingleA.get_phase_name(phase);
                    string sh1 = rarray[person1][dp].shift;
                    string sh2 = rarray[person2][dp].shift;

                    // Whether person1 works a phased shift that day comes from the per-day summary
                    // array sarray, while sh1 and sh2 are the per-phase entries of rarray.
                    string shdaysum1 = sarray[person1][dy].shift;
                    string shdaysum2 = sarray[person2][dy].shift;
                    bool person1_has_phase = SingleA.get_phases().has_phase(shdaysum1);
                    bool person2_has_phase = SingleA.get_phases().has_phase(shdaysum2);

                    // Prohibition: an empty or NoTaskVar phase for person1 gives a dot. When both
                    // people hold the same shift and person1 has a phased shift, the result is NG
                    // if shift_typeA is empty or equals that shift, otherwise OK. Every other case
                    // is OK.
                    if (const_or_request)
                    {
                        // 制約の場合の処理
                        if (sh1== "NoTaskVar" || sh1=="")
                        {
                            result.Add(".");
                        }else
                        if (sh1 == sh2 && person1_has_phase==true)
                        {
                            if(shift_typeA == sh1 || shift_typeA == "")
                            {
                                result.Add("NG");
                            }else if (shift_typeA != sh1)
                            {
                                result.Add("OK");
                            } else if (shift_typeA =="" )
                            {
                                result.Add("NG");
                            }
                            else
                            {
                                result.Add(".");
                            }                                         
                        }else
                        {
                            result.Add("OK");
                        }
                    }
                    else
                    {
                        // 要求の場合の処理
                        if (sh1 == "NoTaskVar" || sh1 == "")
                        {
                            result.Add(".");
                        }else
                        {
                            // Request: the same shift gives OK when shift_typeA is empty or
                            // matches it. Different shifts give NG under the same test. Everything
                            // else, including no phased shift for person1, gives a dot.
                            if(sh1 == sh2 && person1_has_phase == true)
                            {
                                // 指定されたシフトタイプと一致してれば OK
                                if (shift_typeA == sh1)
                                {
                                    result.Add("OK");
                                } else if (shift_typeA == "")
                                {
                                    result.Add("OK");
                                } else  if (shift_typeA != sh1)
                                {
                                    result.Add(".");
                                }
                                else
                                {
                                    result.Add(".");
                                }

                            }
                            else
                            {
                                if (sh1 != sh2 && person1_has_phase == true)
                                {
                                    // 指定されたシフトタイプと一致してれば ng
                                    if (shift_typeA == sh1)
                                    {
                                        result.Add("NG");
                                    }
                                    else if (shift_typeA == "")
                                    {
                                        result.Add("NG");
                                    }
                                    else if (shift_typeA != sh1)
                                    {
                                        result.Add(".");
                                    }
                                    else
                                    {
                                        result.Add(".");
                                    }
                                }else
                                {
                                    result.Add(".");
                                }

                            }
                        }
                    }
                }

                return result;
            }
            else
            {
                // Day mode walks every schedule day (the empty day property). For each day inside
                // day_type, it counts group A members on shift_typeA that day and group B members
                // on shift_typeB on the day dayoffset positions later in the day set. Pairs whose
                // offset day falls outside the set are skipped, and the mark is stored under the
                // offset day p2n.
                SortedSet<int> PD = SingleA.get_property_days("");

                SingleA.convert_to_shift_idx(shift_typeA);
                SingleA.convert_to_shift_idx(shift_typeB);

                Dictionary<int, string> dic = new Dictionary<int, string>();


                foreach (int dy in PD)
                {
                    int idx = 0;

                    foreach (int v in days)
                    {
                        if (dy != v) {
                            idx++;
                            continue;
                        }

                        // With days {2,5,9} and dayoffset 1, day 5 sits at idx 1, so idx2 is 2 and
                        // p2n is 9.
                        int idx2 = idx + dayoffset;

                        if (get_value(days, idx) < 0) continue;
                        if (get_value(days, idx2) < 0) continue;

                        int match_counter1 = 0;
                        int match_counter2 = 0;

                        foreach (int p1 in P1)
                        {
                            string pn = rarray[p1][dy].shift;

                            if (pn == shift_typeA)
                            {
                                match_counter1++;
                            }
                        }

                        int p2n = get_value(days,idx2);

                        foreach (int p2 in P2)
                        {
                            string pn = rarray[p2][p2n].shift;

                            if (pn == shift_typeB)
                            {
                                match_counter2++;
                            }
                        }

                        bool ng_or_request = false;

                        // Prohibition: AND on a side requires all of that group on its shift; OR
                        // on A, or anything but AND on B, requires at least one. When both sides
                        // hold, the day is NG, otherwise OK, and an operatorA other than AND or OR
                        // always gives OK.
                        if (const_or_request)
                        {
                            if (operatorA == "AND")
                            {
                                if (operatorB == "AND")
                                {
                                    if (match_counter1 == P1.Count && match_counter2 == P2.Count)
                                    {
                                        ng_or_request = true;
                                    }
                                }
                                else
                                {
                                    if (match_counter1 == P1.Count && match_counter2 >= 1)
                                    {
                                        ng_or_request = true;
                                    }
                                }
                            }
                            else if (operatorA == "OR")
                            {
                                if (operatorB == "AND")
                                {
                                    if (match_counter1 >= 1 && match_counter2 == P2.Count)
                                    {
                                        ng_or_request = true;
                                    }
                                }
                                else
                                {
                                    if (match_counter1 >= 1 && match_counter2 >= 1)
                                    {
                                        ng_or_request = true;
                                    }
                                }
                            }

                            if (ng_or_request)
                            {
                               dic[p2n] = "NG";
                            }
                            else
                            {
                                dic[p2n] = "OK";
                            }
                        }
                        else
                        {
                            // Request: if group A fails its operator, the day is left empty.
                            // Otherwise a numeric operator on B records the B count itself, for
                            // example "2", and AND or OR on B records OK or NG depending on
                            // whether it matched.
                            if (op_match(operatorA, P1.Count, match_counter1)) {

                               
                                if (op_match(operatorB, P2.Count, match_counter2))
                                {
                                    if (operatorB.Contains(">=") || operatorB.Contains("<="))
                                    {
                                        dic[p2n] = match_counter2.ToString();
                                    }
                                    else
                                    {
                                        dic[p2n] = "OK";
                                    }
                                }
                                else
                                {
                                    if (operatorB.Contains(">=") || operatorB.Contains("<="))
                                    {
                                        dic[p2n] = match_counter2.ToString();
                                    }
                                    else
                                    {
                                        dic[p2n] = "NG";
                                    }
                                }
                            }
                            else
                            {
                                dic[p2n] = "";
                            }
                        }
                        idx++;
                    }
                }

                // Emits one entry per schedule day, repeated get_shift_phases_per_day times when
                // the schedule has tasks so the column lines up with per-phase rows. Days without
                // a mark get empty text.
                StringCollection result = new StringCollection();

                foreach (int dy in PD)
                {
                    if (SingleA.has_task())
                    {
                        int c = SingleA.get_shift_phases_per_day();
                        for (int j = 0; j < c; j++)
                        {
                            if (dic.ContainsKey(dy))
                            {
                                result.Add(dic[dy]);
                            }
                            else
                            {
                                result.Add("");
                            }
                        }
                    }
                    else
                    {
                        if (dic.ContainsKey(dy))
                        {
                            result.Add(dic[dy]);
                        }
                        else
                        {
                            result.Add("");
                        }
                    }
                }

                return result;
            }
        }
    }

    /// <summary>
    /// A named page of pair rows. A disabled or unnamed page is skipped by every fan-out method and
    /// reports success from eval_macro.
    /// </summary>
    [Serializable]
    public class pair_constraints_group  
    {
        public bool phase_mode;
        public string name = "PairConstraintsGroup";
        public string def_name = "";
        public bool use = true;
        public List<pair_constraint> members = new List<pair_constraint>();

        public pair_constraints_group(string def_name_, bool phase_mode_ = false)
        {
            phase_mode = phase_mode_;
            def_name = def_name_.RemoveWhitespace();
        }

        /// <summary>
        /// Removes every occurrence of name. from s, then looks for the first member whose name
        /// matches. On a match it sets t to PAIR, gr_name to this page's name and no to the
        /// member's index among all members, disabled ones included. The ref values are left
        /// unchanged when nothing matches.
        /// </summary>
        public bool check_constraint(string s, ref string gr_name, ref int no, ref macro.Type t)
        {
            if (!use) return false;
            if (def_name == "") return false;

            int idx = 0;

            if (s.Contains(def_name+"."))
            {
                s = s.Replace(def_name + ".", "");
            }
            
            foreach (pair_constraint p in members)
            {
                if (p.check_constraint(s))
                {
                    t = macro.Type.PAIR;
                    gr_name = def_name;
                    no = idx;
                    return true;
                }
                idx++;
            }

            return false;
        }

        public List<pair_constraint> get_members_deep_copy()
        {
            return members.DeepClone();
        }

        /// <summary>
        /// Display colour of the page's tab; starts white.
        /// </summary>
        private System.Drawing.Color tab_color = System.Drawing.Color.White;

        public System.Drawing.Color get_tab_color()
        {
            return tab_color;
        }

        public void set_tab_color(System.Drawing.Color c)
        {
            tab_color = c;
        }

        public void maintenance(singleA SingleA)
        {
            foreach (pair_constraint p in members)
            {
                p.maintenance(SingleA);
            }

        }

        /// <summary>
        /// The first failing rule is shown in a message box, the rest are not checked and false
        /// is returned; unused or unnamed groups count as passing.
        /// </summary>
        public bool eval_macro(singleA SingleA, ResourceManager rm)
        {
            if (!use) return true;
            if (def_name == "") return true;

            foreach (pair_constraint p in members)
            {

                // Any exception from a row's validation is caught here, so it reaches the user as
                // a message box instead of propagating to pair_constraints.
                try
                {
                    p.eval_macro(SingleA, rm);
                }catch(Exception e)
                {
                    System.Windows.Forms.MessageBox.Show(p.def_name + " has exception " + e.Message);
                    return false;
                }
            }
            return true;

        }

        public void get_solving_parameters(Dictionary<int, Dictionary<string, sw_int>> map)
        {
            if (!use) return;  
            if (def_name == "") return;

            foreach (pair_constraint p in members)
            {
                p.get_solving_parameters(map);
            }
        }

        /// <summary>
        /// Fills the page with twelve blank rows; each has an empty name and therefore starts
        /// disabled.
        /// </summary>
        public void initialize(ResourceManager rm)
        {
            for (int i = 0; i < 12; i++)
            {
                string s = "";

                members.Add(new pair_constraint(s));
            }
        }





        public void get_active_column_constraints_with_group_property(Dictionary<string, List<string2>> dic)
        {
            if (!use) return;
            if (def_name == "") return;
            

            foreach (pair_constraint p in members)
            {
                p.get_active_column_constraints_with_group_property(dic, def_name);
            }
            
        }


        public void get_active_column_constraints(StringCollection SC)
        {
            if (!use) return;
            if (def_name == "") return;

            foreach (pair_constraint p in members)
            {
                p.get_active_column_constraints(SC, def_name);
            }

        }

        /// <summary>
        /// Returns the first non-null column among the rows, so if two rows on this page share a
        /// bare name, only the earlier row answers.
        /// </summary>
        public StringCollection calc_result_column(string target_cmd, string option_cmd, List<List<ShiftLevel>> rarray, List<List<ShiftLevel>> sarray, singleA SingleA)
        {
            if (!use) return null;
            if (def_name == "") return null;

            foreach (pair_constraint p in members)
            {
                var s =  p.calc_result_column(def_name, target_cmd, option_cmd, rarray, sarray, SingleA);
                if (s != null) return s;
            }
            return null;
        }
    }

    /// <summary>
    /// Top-level list of pair pages. The page index used by insert_pair_page and delete_row_group
    /// is the position in members.
    /// </summary>
    [Serializable]
    public class pair_constraints : BaseClass
    {
        public string name = "PairConstraints";
        public List<pair_constraints_group> members = new List<pair_constraints_group>();

        public pair_constraints()
        {

        }

        /// <summary>
        /// The first page that recognises s wins, so a bare name found on several pages resolves to
        /// the earliest one.
        /// </summary>
        public bool check_constraint(string s, ref string group_name, ref int no, ref macro.Type t)
        {
            foreach (pair_constraints_group p in members)
            {
                if (p.check_constraint(s, ref group_name, ref no, ref t))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Rebuilds the whole list from a table. All existing pages are dropped and replaced by one
        /// phase-mode page, numbered 1, holding one prohibition row for each (key, entry) pair. The
        /// key is person property A, and each entry carries property B and the soft level.
        /// </summary>
        public void replace_pair_inhibit_table(Dictionary<string, SortedSet<string2>> Dic, ResourceManager rm)
        {
            members.Clear();

            pair_constraints_group p2 = new pair_constraints_group(get_group_name(rm,0, true), true);
            members.Add(p2);

            foreach (string key in Dic.Keys)
            {
                foreach(string2 s2 in Dic[key])
                {
                    pair_constraint p = new pair_constraint(key, s2, rm);
                    p2.members.Add(p);
                }
            }
        }

        
        public void maintenance(singleA SingleA)
        {
            foreach (pair_constraints_group p in members)
            {
                p.maintenance(SingleA);
            }

        }


        /// <summary>
        /// Stops at the first page that fails. An exception message with no space gets the
        /// localized isnotdefinedinpairconstraint text appended; any other message is rethrown
        /// unchanged as a FormatException.
        /// </summary>
        public bool eval_macro(singleA SingleA, ResourceManager rm)
        {
            
            try
            {
                foreach (pair_constraints_group p in members)
                {
                    if (!p.eval_macro(SingleA, rm))
                    {
                        return false;
                    }
                }
                return true;
            }
            catch(Exception e)
            {
                if (e.Message.IndexOf(" ") < 0)
                {
                    throw new FormatException(e.Message + " " + rm.GetString("isnotdefinedinpairconstraint"));
                }else
                {
                    throw new FormatException(e.Message);
                }
            }
        }

        public void get_solving_parameters(Dictionary<int, Dictionary<string, sw_int>> map)
        {
            foreach (pair_constraints_group p in members)
            {
                p.get_solving_parameters(map);
            }
        }

        /// <summary>
        /// Page numbers are 1-based: i = 0 gives the base text followed by 1. Phase pages use a
        /// different base resource.
        /// </summary>
        public string get_group_name(ResourceManager rm, int i, bool phase_mode=false)
        {
            string s = rm.GetString("pairconstraintgroup");
            if (phase_mode)
            {
                s = rm.GetString("pairphaseconstraintgroup");
            }
            s += (i+1).ToString();

            return s;
        }

        /// <summary>
        /// Appends two non-phase pages with twelve blank rows each. members[j] refers to the page
        /// just added only when members starts empty.
        /// </summary>
        public override void initialize(singleA SingleA, ResourceManager rm)
        {

            for (int j = 0; j < 2; j++)
            {
                string gN = get_group_name(rm, j);
                members.Add(new pair_constraints_group(gN));

                members[j].initialize(rm);
            }
 
        }


        /// <summary>
        /// page must be a valid index, or members[page] throws ArgumentOutOfRangeException.
        /// </summary>
        public void delete_row_group(int page)
        {
            members.Remove(members[page]);
        }

        /// <summary>
        /// The new page is named with number page+1, gets twelve blank rows and is placed at index
        /// page, shifting later pages up by one.
        /// </summary>
        public pair_constraints_group insert_pair_page(int page, ResourceManager rm, bool phase_mode)
        {
            pair_constraints_group c = new pair_constraints_group(get_group_name(rm,page,phase_mode),phase_mode);

            c.initialize(rm);

            members.Insert(page, c);
            return c;
        }


        /// <summary>
        /// Decides how each row name appears in the column list. A name used by one row is listed
        /// bare. A name used by several rows stays bare only when their day sets do not overlap,
        /// which is found by comparing the size of the union with the summed sizes; otherwise every
        /// occurrence is listed as group.name. For example, day sets {1,2} and {3} give union 3 =
        /// sum 3, so one entry, while {1,2} and {2,3} give 3 ≠ 4, so two qualified entries.
        /// </summary>
        public void get_active_column_constraints_with_group_property(singleA SingleA, StringCollection SC)
        {
            Dictionary<string, List<string2>> dic = new Dictionary<string, List<string2>>();

            foreach (pair_constraints_group p in members)
            {
                p.get_active_column_constraints_with_group_property(dic);
            }

            foreach (string k in dic.Keys)
            {
                List<string2> ls = dic[k];

                if (ls.Count > 1)
                {
                    SortedSet<int> Days = new SortedSet<int>();
                    int count = 0;

                    foreach (string2 s in ls)
                    {
                        SortedSet<int> PD = SingleA.get_property_days(s.second);
                        
                        Days.UnionWith(PD);
                        count += PD.Count;
                    }

                    if (Days.Count == count)
                    {
                        SC.Add(k);
                    }
                    else
                    {
                        foreach (string2 s in ls)
                        {
                            SC.Add(s.first + k);
                        }
                    }
                }
                else
                {
                    SC.Add(k);
                }
            }
        }


        /// <summary>
        /// Lists the qualified names of every active row on every active page, in page and row
        /// order.
        /// </summary>
        public void get_active_column_constraints(StringCollection SC)
        {
            foreach (pair_constraints_group p in members)
            {
                p.get_active_column_constraints(SC);
            }
        }

        /// <summary>
        /// Starts with an empty column as long as the first row of rarray, or of length 0 when
        /// rarray is empty, and lays each page's result over it. Only non-empty entries overwrite,
        /// so pages giving {OK,"",""} and {"",NG,""} merge to {OK,NG,""}. A bare target_cmd can
        /// therefore draw entries from several pages.
        /// </summary>
        public StringCollection calc_result_column(string target_cmd, string option_cmd, List<List<ShiftLevel>> rarray, List<List<ShiftLevel>> sarray, singleA SingleA)
        {
            StringCollection SC = new StringCollection();
            int c = 0;

            if (rarray.Count >= 1)
            {
                c = rarray[0].Count;
            }
            
            for (int k = 0; k < c; k++)
            {
                SC.Add("");
            }

            foreach (pair_constraints_group p in members)
            {
                var s =  p.calc_result_column(target_cmd, option_cmd, rarray, sarray, SingleA);
                if (s != null)
                {
                    for (int k = 0; k < c; k++)
                    {
                        if (s[k] != "")
                        {
                            SC[k] = s[k];
                        }
                    }
                }

            }

            return SC;

        }


    }
}
