/*
 * Holds solver settings: per-level soft-constraint entries, integer and cloud-table parameters,
 * external constraint text in two forms (plain and Python), Python property file paths and a
 * comment. get_solving_parameters rebuilds solving_map from the constraint groups of a singleA and
 * from priority levels found in the external constraint text, then carries forward each entry the
 * previous map already held. The set_softconstraint_* overloads edit entries in that map.
 * initialize fills default parameters on a new object, and maintenance fills keys and null fields
 * that may be absent after deserialization.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;


namespace WindowsFormsApplication1
{
    [Serializable]
    public class solving_parameters : BaseClass
    {
        public string name = "SolvingParameters";
        /// <summary>
        /// Maps priority level to constraint key to its settings; the external parsers only ever
        /// add levels 1 to 7.
        /// </summary>
        public Dictionary<int, Dictionary<string, sw_int>> solving_map = new Dictionary<int, Dictionary<string, sw_int>>();
        /// <summary>
        /// Previous map, kept only so get_solving_parameters can copy user-set entries into the
        /// rebuilt one.
        /// </summary>
        Dictionary<int, Dictionary<string, sw_int>> solving_map_old = new Dictionary<int, Dictionary<string, sw_int>>();
        public string external_constraint = "";         // 外部制約
        public string external_constraint_python = "";  // 外部制約 Python
        public string python_property_file = "";            // pythonプロパティファイル
        public string python_property_file_post = "";         // Python プロパティファイル (post_main)
        public string comment = "";

        public Dictionary<string, int> parameters = new Dictionary<string, int>();
        public Dictionary<string, string> aws_parameters = new Dictionary<string, string>();

        public bool has_post_main_def()
        {
            if (external_constraint_python.Length == 0)
            {
                return false;
            }

            // A line counts if, after its leading spaces and tabs are removed, it contains both
            // "post_main" and "def" anywhere, in any order.
            string[] sa = external_constraint_python.Split('\n');

            foreach (var s in sa)
            {
                s.Trim();
                var s2 = System.Text.RegularExpressions.Regex.Replace(s, "^[ \t]+", "");
                if (s2.Contains("post_main") && s2.Contains("def"))
                {
                    return true;
                }
            }
            return false;
        }

        public void add_python(string cstr)
        {
            // The import header is written only when the Python text is empty, so it appears once
            // at the top.
            if (external_constraint_python.Length == 0)
            {
                external_constraint_python += "import sc3\n\n";
            }
            external_constraint_python += cstr;
            // Turns the Python constraints on; python_enabled checks this flag.
            parameters["UseExternalConstraint"] = 1;
        }

        /// <summary>
        /// Replaces the use flag, value and total error limit of an existing entry, keeping its
        /// weight. An unknown level or key is ignored and nothing is created.
        /// </summary>
        public void set_softconstraint_parameter(int level, string key, bool use, int value, int total_errors)
        {
            var s = new sw_int();
            s.use = use;
            s.value = value;
            s.total_max_errors = total_errors;

            if (solving_map.ContainsKey(level))
            {
                if (solving_map[level].ContainsKey(key))
                {
                    s.weight = solving_map[level][key].weight;
                    solving_map[level][key] = s;
                }
            }
        }

        /// <summary>
        /// Mode 0: col2 is the value and col3 the total error limit, and the existing weight is
        /// kept. Mode 4: col2 is the weight and the existing value is kept, while the total limit
        /// becomes 0. Any other mode: col2 is the weight and col3 the value. In every mode the
        /// entry is written only if the level and key already exist.
        /// </summary>
        public void set_softconstraint_parameter(int level, string key, bool use, int mode, int col2, int col3)
        {
            var value = new sw_int();
            value.value = 3;
            value.use = use;
            if (mode == 0)      // mode=0 : col2=value, col3=total
            {
                value.value = col2;
                value.total_max_errors = col3;

                if (solving_map.ContainsKey(level))
                {
                    if (solving_map[level].ContainsKey(key))
                    {
                        value.weight = solving_map[level][key].weight;
                    }
                }
            }
            else if (mode == 4)
            {
                value.weight = col2;

                if (solving_map.ContainsKey(level))
                {
                    if (solving_map[level].ContainsKey(key))
                    {
                        value.value = solving_map[level][key].value;
                    }
                }
            }
            else
            {
                value.weight = col2;
                value.value = col3;
            }

            if (solving_map.ContainsKey(level))
            {
                if (solving_map[level].ContainsKey(key))
                {
                    solving_map[level][key] = value;
                }
            }
        }

        /// <summary>
        /// Returns 0 when either the level or the key is missing, so callers cannot tell a missing
        /// entry from a zero weight.
        /// </summary>
        public int convert_to_weight(string key, int level)
        {
            if (solving_map.ContainsKey(level))
            {
                if (solving_map[level].ContainsKey(key))
                {
                    return (solving_map[level][key].weight);
                }
                else
                {
                    return 0;
                }
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Unlike the other setters, this one creates the level and key when missing and overwrites
        /// any existing entry. The value is allowable_error and the total error limit is reset to
        /// 0.
        /// </summary>
        public void set_softconstraint_new_parameter(int level, string key, bool use, int weight, int allowable_error = 3)
        {
            var value = new sw_int();
            value.value = 3;
            value.use = use;
            value.weight = weight;
            value.value = allowable_error;
            value.total_max_errors = 0;


            if (solving_map.ContainsKey(level))
            {
                solving_map[level][key] = value;
            }
            else
            {
                var v = new Dictionary<string, sw_int>();
                v.Add(key, value);
                solving_map.Add(level, v);
            }
        }


        /// <summary>
        /// Changes only use and weight; the existing value and total error limit are carried over.
        /// Ignored when the entry does not exist.
        /// </summary>
        public void set_softconstraint_parameter(int level, string key, bool use, int weight)
        {
            var s = new sw_int();
            s.value = 3;
            s.use = use;
            s.weight = weight;

            if (solving_map.ContainsKey(level))
            {
                if (solving_map[level].ContainsKey(key))
                {
                    s.value = solving_map[level][key].value;
                    s.total_max_errors = solving_map[level][key].total_max_errors;
                    solving_map[level][key] = s;
                }
            }
        }





        /// <summary>
        /// Collects the priority levels named by tags such as "S03:" or "soft05:" in the plain
        /// external constraint text, and makes sure each level has an "ext" entry.
        /// </summary>
        public void get_external_solving_parameter(Dictionary<int, Dictionary<string, sw_int>> map)
        {
            string[] sa = external_constraint.Split('\n');

            var count = new SortedSet<int>();

            var re = new System.Text.RegularExpressions.Regex("S0[1-7]:");
            var re2 = new System.Text.RegularExpressions.Regex("s0[1-7]:");
            var re3 = new System.Text.RegularExpressions.Regex("soft0[1-7]:");
            var re4 = new System.Text.RegularExpressions.Regex("Soft0[1-7]:");
            var re5 = new System.Text.RegularExpressions.Regex("SOFT0[1-7]:");

            foreach (var s in sa)
            {
                if (re.IsMatch(s) || re2.IsMatch(s) || re3.IsMatch(s) || re4.IsMatch(s) || re5.IsMatch(s))
                {
                    // Finds the first tag on the line; pos is the index of that tag's colon.
                    var tag = System.Text.RegularExpressions.Regex.Match(s, "(S|s|soft|Soft|SOFT)0[1-7]:");
                    int pos = tag.Index + tag.Length - 1;       // the tag's colon, not the line's first one
                    int pos2 = s.IndexOf("//");
                    // A "//" before the tag means the tag is commented out. A "//" after it does
                    // not skip the line.
                    if (pos2 >= 0 && pos2 < pos)
                    {
                        continue;
                    }
                    // A matched tag is at least four characters long, so pos is at least 3 here.
                    if (pos > 2)       // S01などでなければならないので
                    {
                        var re_remove_other_than_number = new System.Text.RegularExpressions.Regex("[^1-7]");
                        int pos3 = 0;
                        if (pos >= 2)
                        {
                            pos3 = (int)(pos - 2);
                        }
                        // Takes the two characters before the colon and keeps only digits 1 to 7,
                        // e.g. "S03:" at the start gives pos 3, pos3 1, s2 "03", s3 "3", level 3.
                        string s2 = s.Substring((int)pos3, (int)(pos - pos3));     // 最大２文字で：の直前まで
                        string s3 = re_remove_other_than_number.Replace(s2, "");      //数字以外はとる

                        int i = int.Parse(s3);
                        count.Add(i);
                    }
                }
            }

            // A new "ext" entry defaults to value 3. An existing one is left as it is, so user
            // edits survive.
            foreach (int c in count)
            {
                if (map.ContainsKey(c))
                {
                    if (!map[c].ContainsKey("ext"))
                    {
                        var s = new sw_int();
                        s.value = 3;            // デフォルト値
                        map[c]["ext"] = s;      // set solving parameters
                    }
                }
                else
                {
                    map[c] = new Dictionary<string, sw_int>();
                    map[c]["ext"] = new sw_int { value = 3 };
                }
            }
        }

        /// <summary>
        /// Same as the plain-text parser, but takes levels from AddSoft calls in the Python text.
        /// </summary>
        public void get_external_solving_parameter_python(Dictionary<int, Dictionary<string, sw_int>> map)
        {
            var sa = external_constraint_python.Split('\n');
            var count = new SortedSet<int>();

            foreach (string s0 in sa)
            {
                var s = s0;
                s.Trim();
                var s2 = System.Text.RegularExpressions.Regex.Replace(s, "^[ \t]+", "");
                // Lines whose first non-blank character is '#' are skipped. Empty lines fail the
                // Contains test first, so s2[0] is never read on them.
                if (s2.Contains("AddSoft") && s2[0] != '#')
                {
                    int pos1 = s.LastIndexOf(",");
                    int pos2 = s.LastIndexOf(")");
                    // Matches a single digit 1 to 7 between a comma and a closing parenthesis,
                    // e.g. "AddSoft(x, 3)" gives ", 3)", which reduces to "3" and level 3. Only
                    // the first such match on a line is used.
                    var ci = System.Text.RegularExpressions.Regex.Matches(s, @",[ ]*[1-7][ ]*\)");
                    foreach (var c in ci)
                    {
                        var s3 = c.ToString().Substring(1).Trim().Substring(0, 1);
                        int ii;
                        if (int.TryParse(s3, out ii))
                        {
                            count.Add(ii);
                            break;
                        }
                    }
                }
            }

            foreach (int c in count)
            {
                if (map.ContainsKey(c))
                {
                    if (!map[c].ContainsKey("ext"))
                    {
                        var s = new sw_int();
                        s.value = 3;            // デフォルト値
                        map[c]["ext"] = s;      // set solving parameters
                    }
                }
                else
                {
                    map[c] = new Dictionary<string, sw_int>();
                    map[c]["ext"] = new sw_int { value = 3 };
                }
            }
        }


        public Dictionary<int, Dictionary<string, sw_int>> get_solving_parameters(singleA SingleA)
        {
            // Keeps a reference to the current map and starts a new one. Entries no longer
            // reported by any source are dropped.
            solving_map_old = solving_map;
            solving_map = new Dictionary<int, Dictionary<string, sw_int>>();

            // Each constraint group adds the levels and keys it needs. The external parsers then
            // add "ext" entries.
            SingleA.get_column_constraints().get_solving_parameters(solving_map);
            SingleA.get_row_constraints().get_solving_parameters(solving_map);
            SingleA.get_pair_constraints().get_solving_parameters(solving_map);
            SingleA.get_schedules().get_solving_parameters(solving_map);
            SingleA.get_task_schedules().get_solving_parameters(solving_map);
            get_external_solving_parameter(solving_map);
            get_external_solving_parameter_python(solving_map);

            // preserve previous value
            foreach (var k in solving_map.Keys)
            {
                if (solving_map_old.ContainsKey(k))
                {
                    // Copies the keys first, so the loop that writes entries does not enumerate
                    // the dictionary it is changing.
                    var e = new SortedSet<string>();
                    foreach (var g in solving_map[k].Keys)
                    {
                        e.Add(g);
                    }
                    foreach (var g in e)
                    {
                        if (solving_map_old[k].ContainsKey(g))
                        {
                            // An entry that also existed before replaces the freshly built
                            // default, so settings survive a rebuild.
                            solving_map[k][g] = solving_map_old[k][g];
                        }
                    }
                }
            }
            return solving_map;
        }

        public void set_external_constraint(string s)
        {
            external_constraint = (string)s;
        }

        public void set_external_constraint_python(string s)
        {
            external_constraint_python = (string)s;
        }
        public void set_python_property_file(string s)
        {
            python_property_file = (string)s;
        }
        public void set_python_property_file_post(string s)
        {
            python_property_file_post = (string)s;
        }


        /// <summary>
        /// Needs the "UseExternalConstraint" key, which initialize and add_python set. Both
        /// non-empty Python text and a non-zero flag are required.
        /// </summary>
        public bool python_enabled()
        {
            if (external_constraint_python == "")
            {
                return false;
            }
            if (parameters["UseExternalConstraint"] == 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Tests whether s, as a substring, occurs anywhere in the Python text. If it does not,
        /// trailing digits are trimmed and the test is repeated, e.g. "group12" is retried as
        /// "group". gr_name receives the name that matched.
        /// </summary>
        public bool check_constraint(string s, ref string gr_name, ref macro.Type t)
        {
            if (!python_enabled())
            {
                return false;
            }
            if (external_constraint_python.Contains(s))
            {
                gr_name = s;
                t = macro.Type.PYTHON;
                return true;
            }
            s = s.TrimEnd('0', '1', '2', '3', '4', '5', '6', '7', '8', '9');

            if (external_constraint_python.Contains(s))
            {
                gr_name = s;
                t = macro.Type.PYTHON;
                return true;
            }
            return false;
        }


        public void set_comment(string s)
        {
            comment = s;
        }

        /// <summary>
        /// Returns "" for a null comment, so callers never see null.
        /// </summary>
        public string get_comment()
        {
            if (comment == null)
            {
                return ("");
            }
            else
            {
                return (comment);
            }
        }


        /// <summary>
        /// Default parameters for a new object. The Python constraints stay off until
        /// "UseExternalConstraint" becomes non-zero.
        /// </summary>
        public void initialize(singleA SingleA, System.Resources.ResourceManager rm)
        {
            parameters["NofCpus"] = 1;
            parameters["N_of_solutions"] = 1;
            parameters["not_repeat_planned_errors"] = 1;
            parameters["implict_hard_to_soft_enable"] = 1;
            parameters["HardTimeout"] = 30;
            parameters["ErrorAnalysis"] = 1;
            parameters["SoftTimeout"] = 10;
            parameters["BestEffotsTimeout"] = 10;
            parameters["UseExternalConstraint"] = 0;
            parameters["ShowUnsatisfactoryHardItems"] = 0;
            parameters["ShowUnsatisfactoryHardItemsInline"] = 0;
            parameters["Algorithm"] = 1;
            parameters["final_soft_timeout"] = 30;

            aws_initialize();
        }

        /// <summary>
        /// Overwrites these five keys only. Other keys in aws_parameters are kept.
        /// </summary>
        public void aws_initialize()
        {
            aws_parameters["dynamodb_region"] = "us-east-1";
            aws_parameters["dynamodb_table_name"] = "SC_NURSE_TABLE";
            aws_parameters["dynamodb_key_name"] = "NAME";
            aws_parameters["dynamodb_item_name"] = "nobody";
            aws_parameters["dynamodb_language"] = "Japanese";
        }

        public void set_parameter(string s, int value)    // can add/modify item to a parameter dictionary
        {
            parameters[s] = value;
        }

        /// <summary>
        /// Only fills keys and fields that are missing or null; values already present are never
        /// changed. Unlike initialize, it also adds the two "notask_var" keys.
        /// </summary>
        public void maintenance(singleA SingleA)
        {
            if (!parameters.ContainsKey("ShowUnsatisfactoryHardItems"))
            {
                parameters["ShowUnsatisfactoryHardItems"] = 0;
            }
            if (!parameters.ContainsKey("Algorithm"))
            {
                parameters["Algorithm"] = 1;
            }
            if (!parameters.ContainsKey("ShowUnsatisfactoryHardItemsInline"))
            {
                parameters["ShowUnsatisfactoryHardItemsInline"] = 0;
            }
            if (!parameters.ContainsKey("final_soft_timeout"))
            {
                parameters["final_soft_timeout"] = 30;
            }
            if (!parameters.ContainsKey("implict_hard_to_soft_enable"))
            {
                parameters["implict_hard_to_soft_enable"] = 1;
            }

            if (comment == null)
            {
                comment = "";
            }
            if (external_constraint_python == null)
            {
                external_constraint_python = "";
            }
            // The defaults are filled only when the whole dictionary is null. A non-null
            // dictionary that lacks some keys is left as it is.
            if (aws_parameters == null)
            {
                aws_parameters = new Dictionary<string, string>();
                aws_initialize();
            }
            if (python_property_file == null)
            {
                python_property_file = "";
            }
            if (python_property_file_post == null)
            {
                python_property_file_post = "";
            }
            if (!parameters.ContainsKey("notask_var_allowed_on_active_shifts"))
            {
                parameters["notask_var_allowed_on_active_shifts"] = 0;
            }
            if (!parameters.ContainsKey("notask_var_allowed_on_only_scheduled_task"))
            {
                parameters["notask_var_allowed_on_only_scheduled_task"] = 0;
            }
        }


        /// <summary>
        /// Returns 0 for a missing key instead of throwing, unlike direct indexing of parameters.
        /// </summary>
        public int get_parameter(string s)
        {
            if (parameters.ContainsKey(s))
            {
                return parameters[s];
            }
            else
            {
                return 0;
            }
        }
    }  // end of solving_param
}
