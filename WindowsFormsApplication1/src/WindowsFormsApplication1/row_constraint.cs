/*
 * Holds one row constraint: a shift pattern with per-step inversion flags, day and staff-group
 * selectors, count or hour limits and a soft-constraint level, all kept in serializable fields.
 * Limit setters take text and keep either a parsed number, the raw text as a macro name, or a
 * per-person staff property name. eval_macro later resolves those macros and checks that every
 * day, group and shift name it refers to exists, throwing FormatException with a localized message
 * if not. draw_xml turns the constraint into a Match element for export. calc_result_row walks a
 * finished roster, counts pattern matches per person and fills a text column plus a parallel
 * status list through barray_add012.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Forms;
using System.Resources;
using ExtensionMethods;

namespace WindowsFormsApplication1
{
    /// <summary>
    /// Serializable, so every field, including the private macro strings, is part of the stored
    /// state; maintenance turns null strings back into empty ones.
    /// </summary>
    [Serializable]
    public class row_constraint
    {
        public string name = "RowConstraint";

        /// <summary>
        /// Identifier of the constraint; an empty value disables it in the constructor and makes
        /// eval_macro, get_solving_parameters and calc_result_row return early.
        /// </summary>
        public string def_name = "";

        /// <summary>
        /// When false, check_constraint returns false and draw_xml, eval_macro,
        /// get_used_group_names and calc_result_row return at once.
        /// </summary>
        public bool use = true;

        /// <summary>
        /// Name of a day property whose day set gives the days a pattern may start on in
        /// calc_result_row; eval_macro may replace an "automatic this month" value with a concrete
        /// name chosen from the pattern length.
        /// </summary>
        public string primary_day_type = "";

        /// <summary>
        /// Optional day property; when set, only days in its set may be the first day of a match.
        /// draw_first_day also maps four single-character values to weekday names.
        /// </summary>
        public string first_day_type = "";

        /// <summary>
        /// Optional day property; when set, the last pattern step must fall on a day in its set or
        /// the window does not match.
        /// </summary>
        public string last_day_type = ""; // date check

        /// <summary>
        /// Group property naming the persons the constraint applies to; everyone else gets an empty
        /// cell and status 0 in calc_result_row.
        /// </summary>
        public string staff_property_type = "";

        /// <summary>
        /// When true, pattern steps are phases within a day rather than whole days; this changes
        /// how eval_macro checks shift names and which counting loop calc_result_row runs.
        /// </summary>
        public bool phase_mode = false; 

        /// <summary>
        /// One entry per step; an empty shift string is a wildcard. get_pattern grows the list on
        /// demand and pattern_minimize trims wildcards after the last real step.
        /// </summary>
        public List<ShiftLevel> pattern = new List<ShiftLevel>();

        /// <summary>
        /// Parallel to pattern; true inverts that step. It may be shorter than pattern, and any
        /// missing entry reads as false everywhere it is used.
        /// </summary>
        public List<bool> inv_pattern = new List<bool>();

        /// <summary>
        /// -1 means no limit or an unresolved macro; set_max_value writes -1 whenever the text does
        /// not parse as an integer.
        /// </summary>
        public int max_value = -1;

        /// <summary>
        /// Raw text kept when the max does not parse; eval_macro resolves it into max_value and
        /// get_max_value shows it ahead of the number.
        /// </summary>
        private string macro_max_value = "";

        /// <summary>
        /// Raw text kept when the max for constraint_type 2 does not parse as a double;
        /// get_max_double shows it ahead of max_double.
        /// </summary>
        private string macro_max_double = "";

        /// <summary>
        /// Raw text kept when the min for constraint_type 2 does not parse as a double;
        /// get_min_double shows it ahead of min_double.
        /// </summary>
        private string macro_min_double = "";

        // constraint_type 2
        public double min_double = -1.0;

        /// <summary>
        /// Max for constraint_type 2; -1 when unset or unparsable.
        /// </summary>
        public double max_double = -1.0;

        // constraint_type 1, 3
        public int min_value = -1;

        /// <summary>
        /// Raw text kept when the min does not parse; eval_macro resolves it into min_value and
        /// get_min_value shows it ahead of the number.
        /// </summary>
        private string macro_min_value = "";

        /// <summary>
        /// Name of a positive-integer group property used as a per-person min; only set for types 1
        /// and 3, and read per person by get_vectored_min_value.
        /// </summary>
        public string min_staff_property = "";

        /// <summary>
        /// Name of a positive-integer group property used as a per-person max; only set for types 1
        /// and 3, and read per person by get_vectored_max_value.
        /// </summary>
        public string max_staff_property = "";

        /// <summary>
        /// draw_xml accepts only 0 and 1 and throws for the rest; calc_result_row handles 0 to 4.
        /// </summary>
        public int constraint_type = 0; // 0 = max, 1 = max/min, 2 = WorkTime, 3 ShiftTime

        // constraint_type values as the row constraint page names them
        public enum Type { DAY_PATTERN = 0, DAY_PATTERN_NUM = 1, HOUR_NUM = 2, PHASE_NUM = 3 }

        // constraint_type values as the SchedulingPeriod import names them
        public enum TYPES { SERQUENCE = 0, RANGE = 1, TIMERANGE = 2 }

        /// <summary>
        /// 0 is a hard constraint. barray_add012 reports levels 0 and 7 as -1 and others as 1, the
        /// draw methods add a Weight element from 1 up, and get_solving_parameters registers a
        /// "row" entry per nonzero level.
        /// </summary>
        public int soft_constraint_level = 0;

        /// <summary>
        /// def_name_ must not be null because an extension method is called on it; a name that ends
        /// up empty after RemoveWhitespace disables the constraint.
        /// </summary>
        public row_constraint(string def_name_, bool phase_mode_ = false)
        {
            def_name = def_name_.RemoveWhitespace();
            if (def_name == "")
            {
                use = false;
            }
            phase_mode = phase_mode_;
        }

        /// <summary>
        /// True only for an enabled constraint whose stored def_name equals s exactly; since the
        /// stored name went through RemoveWhitespace, s must be in that same form.
        /// </summary>
        public bool check_constraint(string s)
        {
            if (!use)
            {
                return false;
            }
            if (def_name == s)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// A hard constraint (level 0) shows as a blank cell rather than "0".
        /// </summary>
        public string get_soft_constraint_level_as_string()
        {
            if (soft_constraint_level == 0)
            {
                return "";
            }
            return soft_constraint_level.ToString();
        }


        /// <summary>
        /// Adds the staff group of an enabled constraint to SS; the sorted set drops duplicates,
        /// and an empty staff_property_type is added as "".
        /// </summary>
        public void get_used_group_names(SortedSet<string> SS)
        {
            if (!use)
            {
                return ;
            }
            SS.Add(staff_property_type);
        }

        /// <summary>
        /// Writes RegionStart with the smallest day of the primary day property, since SortedSet
        /// enumerates in ascending order; for example {3, 10} gives
        /// "&lt;RegionStart&gt;3&lt;/RegionStart&gt;". A smallest day of 0 or an empty set writes
        /// nothing, and an unknown property name throws FormatException.
        /// </summary>
        public string draw_primary_day(singleA SingleA)
        {
            if (primary_day_type != "")
            {
                SortedSet<int> SS = SingleA.get_property_days(primary_day_type);
                if (SS == null)
                {
                    throw (new FormatException("primary day type error"));
                }
                else
                {
                    if (SS.Count >= 1)
                    {
                        foreach (int i in SS)
                        {
                            if (i == 0)
                            {
                                break;
                            }
                            return "<RegionStart>" + i.ToString() + "</RegionStart>";
                        }
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// The four single characters map straight to weekday names; any other name must resolve to
        /// a day set with exactly one day, for example {5} gives "&lt;Start&gt;5&lt;/Start&gt;".
        /// Otherwise a message box is shown and FormatException is thrown.
        /// </summary>
        public string draw_first_day(singleA SingleA)
        {
            string s = "<Start>";
            if (first_day_type == "")
            {
                return "";
            }
            if (first_day_type == "金")
            {
                s += "Friday";
            }
            else if (first_day_type == "土")
            {
                s += "Saturday";
            }
            else if (first_day_type == "月")
            {
                s += "Monday";
            }
            else if (first_day_type == "日")
            {
                s += "Sunday";
            }
            else
            {
                SortedSet<int> SS = SingleA.get_property_days(first_day_type);
                if (SS.Count == 1)
                {
                    foreach (int i in SS)
                    {
                        s += i.ToString();
                        break;
                    }
                }
                else
                {
                    string mes = "format day type error";
                    MessageBox.Show(mes);
                    throw (new FormatException(mes));
                }
            }
            s += "</Start>";
            return s;
        }


        /// <summary>
        /// Only the first get_pattern_length non-wildcard steps are written. Wildcard steps are
        /// written as "*" but do not advance j. inv_pattern is indexed by position in the
        /// pattern.
        /// </summary>
        public string draw_pattern(singleA SingleA)
        {
            string s = "<Pattern>";

            s += draw_first_day(SingleA);

            int j = 0;

            // jj is the index of the last real step plus one, while j counts only real steps. For
            // [A, "", B, ""], jj is 3 and j ends at 2, so the loop never stops early and the
            // trailing wildcard is also written as "*".
            int jj = get_pattern_length();

            int k = -1;

            foreach (ShiftLevel SL in pattern)
            {
                k++;
                if (j >= jj)
                {
                    break;
                }

                if (SL.shift == "")
                {
                    s += "<Shift>*</Shift>";
                }
                else
                {   
                    // A step without a true inversion flag is written as Shift, with "Y" written
                    // as "-"; an inverted "Y" becomes Shift "$" and any other inverted shift
                    // becomes NotShift.
                    if (!(inv_pattern.Count > k && inv_pattern[k]))
                    {
                        s += "<Shift>";

                        if (SL.shift == "Y")
                        {
                            s += "-";
                        }
                        else
                        {
                            s += SL.shift;
                        }
                        s += "</Shift>";
                    }
                    else
                    {
                        if (SL.shift == "Y")
                        {
                            s += "<Shift>";
                            s += "$";
                            s += "</Shift>";
                        }
                        else
                        {
                            s += "<NotShift>";
                            s += SL.shift;
                            s += "</NotShift>";
                        }
                    }
                    j++;
                }
            }

            s += "</Pattern>\r\n";
            return s;
        }

        // max count xml

        public string draw_max_value(singleA SingleA)
        {
            // Count is written as max_value even when it is -1; for soft levels a Weight element
            // is added from convert_to_weight with the "row" key.
            string s = "";
            s += "<Max>";
            s += "<Count>";
            s += max_value.ToString();
            s += "</Count>";
            if (soft_constraint_level >= 1)
            {
                s += "<Weight>";
                s += SingleA.convert_to_weight("row", soft_constraint_level).ToString();
                s += "</Weight>";
            }
            s += "</Max>\r\n";
            return s;
        }

        /// <summary>
        /// A min of 0 or below, which also covers the -1 unset value, produces no Min element.
        /// </summary>
        public string draw_min_value(singleA SingleA)
        {
            string s = "";
            if (min_value <= 0)
            {
                return s;
            }
            s += "<Min>";
            s += "<Count>";
            s += min_value.ToString();
            s += "</Count>";
            if (soft_constraint_level >= 1)
            {
                s += "<Weight>";
                s += SingleA.convert_to_weight("row", soft_constraint_level).ToString();
                s += "</Weight>";
            }
            s += "</Min>\r\n";
            return s;
        }

        // xml

        public string draw_xml(singleA SingleA)
        {
            // A disabled constraint exports nothing. Type 0 writes Max Count 0, so the pattern may
            // never match, and puts the primary day before the pattern; type 1 puts the pattern
            // first. Any other type throws InvalidOperationException.
            string s = "";
            if (!use)
            {
                return s;
            }
            s += "<Match>\r\n";
            if (constraint_type == 0)
            {
                s += "<Max>";
                s += "<Count>0</Count>";
                if (soft_constraint_level >= 1)
                {
                    s += "<Weight>";
                    s += SingleA.convert_to_weight("row", soft_constraint_level).ToString();
                    s += "</Weight>";
                }
                s += "</Max>\r\n";
                s += draw_primary_day(SingleA);
                s += draw_pattern(SingleA);
            }
            else if (constraint_type == 1)
            {
                // When max is 0 or min is 0, only Max is written. A
                // negative min is dropped by draw_min_value.
                if (max_value == 0)
                {
                    s += draw_max_value(SingleA);
                }
                else if (min_value == 0)
                {
                    s += draw_max_value(SingleA);
                }
                else
                {
                    // Both limits are written here; for example max 5 and min 2 give Max Count 5
                    // followed by Min Count 2.
                    s += draw_max_value(SingleA);
                    s += draw_min_value(SingleA);
                }
                s += draw_pattern(SingleA);
                s += draw_primary_day(SingleA);
            }
            else
            {
                throw (new InvalidOperationException("Not supported row constraint type"));
            }

            s += "</Match>\r\n";

            return s;
        }

        /// <summary>
        /// Replaces null string fields with empty strings so later comparisons with "" behave.
        /// </summary>
        public void maintenance(singleA SingleA)
        {
            if (macro_max_value == null)
            {
                macro_max_value = "";
            }
            if (macro_min_value == null)
            {
                macro_min_value = "";
            }
            if (macro_max_double == null)
            {
                macro_max_double = "";
            }
            if (macro_min_double == null)
            {
                macro_min_double = "";
            }

            // When both doubles are zero they are seeded from the integer limits; for example
            // min_value 2 and max_value 5 give 2.0 and 5.0, and the -1 defaults give -1.0.
            if (min_double == 0.0 && max_double == 0.0)
            {
                min_double = min_value;
                max_double = max_value;
            }
            if (last_day_type == null)
            {
                last_day_type = "";
            }
            if (min_staff_property == null)
            {
                min_staff_property = "";
            }
            if (max_staff_property == null)
            {
                max_staff_property = "";
            }
            return;
        }

        /// <summary>
        /// For types 1 and 3, a positive-integer group property name is stored as a per-person max
        /// and max_value and its macro are left as they were. Any other text clears the property
        /// and goes through the text overload.
        /// </summary>
        public void set_max_value(singleA SingleA,string s)
        {
            if (constraint_type == 1 || constraint_type == 3)
            {
                if (SingleA.is_positive_integer_group_type(s))
                {
                    max_staff_property = s;
                    return;
                }
                else
                {
                    max_staff_property = "";
                    set_max_value(s);
                    return;
                }
            }
            else
            {
                max_staff_property = "";
                set_max_value(s);
            }
            return ;
        }

        /// <summary>
        /// Same as the max setter: for types 1 and 3, a positive-integer group property name
        /// becomes a per-person min; anything else clears the property and is parsed by the text
        /// overload.
        /// </summary>
        public void set_min_value(singleA SingleA,string s)
        {
            if (constraint_type == 1 || constraint_type == 3)
            {
                if (SingleA.is_positive_integer_group_type(s))
                {
                    min_staff_property = s;
                    return;
                }
                else
                {
                    min_staff_property = "";
                    set_min_value(s);
                    return;
                }
            }
            else
            {
                min_staff_property = "";
                set_min_value(s);
            }
            return ;
        }

        /// <summary>
        /// Type 2 goes to the double setter. Otherwise "5" stores 5 and clears the macro, while any
        /// text Int32.Parse rejects, whether null, malformed or too large like "99999999999", is
        /// kept as the macro and max_value becomes -1.
        /// </summary>
        public void set_max_value(string s)
        {
            if (constraint_type == 2)
            {
                set_max_double(s);
                return;
            }
            try
            {
                int n = System.Int32.Parse(s);
                max_value = n;
                macro_max_value = "";
            }
            catch
            {
                macro_max_value = s;
                max_value = -1;
            }
        }

        /// <summary>
        /// Double.Parse uses the current culture, so the decimal separator depends on it; text it
        /// rejects is kept as the macro and max_double becomes -1.
        /// </summary>
        public void set_max_double(string s)
        {
            try
            {
                double n = System.Double.Parse(s);
                max_double = n;
                macro_max_double = "";
            }
            catch
            {
                macro_max_double = s;
                max_double = -1;
            }
        }

        /// <summary>
        /// Precedence for type 1 and 3 display: staff property name, then macro text, then a number
        /// of 0 or more; -1 shows as blank. Type 2 uses the double form instead.
        /// </summary>
        public string get_min_value()
        {
            if (constraint_type == 2)
            {
                return get_min_double();
            }
            if (min_staff_property != "")
            {
                return min_staff_property;
            }
            if (macro_min_value != "")
            {
                return macro_min_value.ToString();
            }
            if (min_value >= 0)
            {
                return min_value.ToString();
            }
            return "";
        }

        /// <summary>
        /// Macro text wins over the number; a negative min_double shows as blank.
        /// </summary>
        public string get_min_double()
        {
            if (macro_min_double != "")
            {
                return macro_min_double.ToString();
            }
            if (min_double >= 0.0)
            {
                return min_double.ToString();
            }
            return "";
        }

        /// <summary>
        /// Mirrors set_max_value(string): type 2 goes to the double setter, a parsed integer clears
        /// the macro, and anything else becomes the macro with min_value -1.
        /// </summary>
        public void set_min_value(string s)
        {
            if (constraint_type == 2)
            {
                set_min_double(s);
                return;
            }
            try
            {
                int n = System.Int32.Parse(s);
                min_value = n;
                macro_min_value = "";
            }
            catch
            {
                macro_min_value = s;
                min_value = -1;
            }
        }

        /// <summary>
        /// Mirrors set_max_double: parsed values clear the macro, and rejected text becomes the
        /// macro with min_double -1.
        /// </summary>
        public void set_min_double(string s)
        {
            try
            {
                double n = System.Double.Parse(s);
                min_double = n;
                macro_min_double = "";
            }
            catch
            {
                macro_min_double = s;
                min_double = -1;
            }
        }

        /// <summary>
        /// Same precedence as get_min_value: staff property, then macro, then a number of 0 or
        /// more, else blank; type 2 uses the double form.
        /// </summary>
        public string get_max_value()
        {
            if (constraint_type == 2)
            {
                return get_max_double();
            }
            if (max_staff_property != "")
            {
                return max_staff_property;
            }
            if (macro_max_value != "")
            {
                return macro_max_value.ToString();
            }
            if (max_value >= 0)
            {
                return max_value.ToString();
            }
            return "";
        }

        /// <summary>
        /// Macro text wins; a negative max_double shows as blank.
        /// </summary>
        public string get_max_double()
        {
            if (macro_max_double != "")
            {
                return macro_max_double.ToString();
            }
            if (max_double >= 0.0)
            {
                return max_double.ToString();
            }
            return "";
        }


        /// <summary>
        /// Returns the index of the last real step plus one; [A, "", B, ""] gives 3, and an empty
        /// or all-wildcard pattern gives 0.
        /// </summary>
        private int get_pattern_length()
        {
            int j = 0;

            bool test = false;

            for (int i = 0; i < pattern.Count; i ++)
            {
                if (pattern[i].shift != "")
                {
                    j = i;
                    test = true;
                }
            }

            if (test)
            {
                return j + 1;
            }
            else
            {
                return 0;
            }
        }
            
        /// <summary>
        /// Removes every step after the last real one; [A, "", B, ""] becomes [A, "", B]. With all
        /// wildcards, end stays 0 and the first step remains, and an empty list is left unchanged.
        /// </summary>
        public void pattern_minimize()
        {
            int end = 0;
            for (int i = 0; i < pattern.Count; i ++)
            {
                if (pattern[i].shift != "")
                {
                    end = i;
                }
            }
            for (int i = pattern.Count-1;i > end; i--)
            {
                pattern.Remove(pattern[i]);
            }
            return ;
        }

        /// <summary>
        /// Runs in a fixed order: resolve macros, check max against min, expand an automatic
        /// primary day, then check that the day, first-day, group and shift names exist. Any
        /// failure throws FormatException built from resource strings.
        /// </summary>
        public void eval_macro(singleA SingleA,System.Resources.ResourceManager rm)
        {
            if (!use)
            {
                return ;
            }

            if (def_name == "")
            {
                return ;
            }

            bool pos_max = false;
            bool pos_min = false;

            // A limit held as a positive-integer staff property is not a macro, so pos_max and
            // pos_min stop it from being resolved below.
            if (max_staff_property != "")
            {
                pos_max = SingleA.is_positive_integer_group_type(max_staff_property);
            }

            if (min_staff_property != "")
            {
                pos_min = SingleA.is_positive_integer_group_type(min_staff_property);
            }

            // The macro text is looked up with the ROW macro type and replaces max_value.
            if (macro_max_value != null && macro_max_value != "" && !pos_max)
            {
                max_value = SingleA.get_macros().get_macro_value(macro_max_value, macro.Type.ROW);
            }

            if (macro_min_value != null && macro_min_value != "" && !pos_min)
            {
                min_value = SingleA.get_macros().get_macro_value(macro_min_value, macro.Type.ROW);
            }

            // Only checked when both limits are 0 or more and neither is a per-person property;
            // max 2 with min 3 throws.
            if (max_value >= 0 && min_value >= 0)
            {
                if (max_value < min_value)
                {
                    if (!pos_max && !pos_min)
                    {
                        string mes = rm.GetString("invalidmaxmin");
                        mes += " " + rm.GetString("rowconstraint") + " " + def_name;
                        throw (new FormatException(mes));
                    }
                }
            }
                
            // num is the step count, or in phase mode get_pattern_length divided by phases per day
            // with integer division; for example 6 phase steps at 3 per day give 2 and pick the
            // from_start_date_minus1 string. Counts 1 to 8 each pick a resource string, 0 leaves
            // the name as it is, and larger counts throw.
            if (primary_day_type == rm.GetString("automaticthismonth"))
            {
                int num = pattern.Count;

                if (phase_mode && SingleA.get_shift_phases_per_day() >= 1)
                {
                    num = get_pattern_length() / SingleA.get_shift_phases_per_day();
                }
                switch (num)
                {
                    case 0:
                        break;
                    case 1:
                        primary_day_type = rm.GetString("String1thismonth");
                        break;
                    case 2:
                        primary_day_type = rm.GetString("from_start_date_minus1");
                        break;
                    case 3:
                        primary_day_type = rm.GetString("from_start_date_minus2");
                        break;
                    case 4:
                        primary_day_type = rm.GetString("from_start_date_minus3");
                        break;
                    case 5:
                        primary_day_type = rm.GetString("from_start_date_minus4");
                        break;
                    case 6:
                        primary_day_type = rm.GetString("from_start_date_minus5");
                        break;
                    case 7:
                        primary_day_type = rm.GetString("from_start_date_minus6");
                        break;
                    case 8:
                        primary_day_type = rm.GetString("from_start_date_minus7");
                        break;
                    default:
                        string mes = primary_day_type + " " + rm.GetString("in");
                        mes += " " + rm.GetString("rowconstraint") + " " + def_name + " " + rm.GetString("isnotdefinedindayssection_need_define_manually");
                        throw (new FormatException(mes));
                } // switch
            }
            // The final primary day name, whether expanded or left as it was, must resolve to a
            // day set.
            if (SingleA.get_property_days(primary_day_type) == null)
            {
                string mes = primary_day_type + " " + rm.GetString("in");
                mes += " " + rm.GetString("rowconstraint") + " " + def_name + " " + rm.GetString("isnotdefinedindayssection");
                throw (new FormatException(mes));
            }

            if (first_day_type != "")
            {
                if (SingleA.get_property_days(first_day_type) == null)
                {
                    string mes = first_day_type + " " + rm.GetString("in");
                    mes += " " + rm.GetString("rowconstraint") + " " + def_name + " " + rm.GetString("isnotdefinedindayssection");
                    throw (new FormatException(mes));
                }
            }

            // The staff group must exist; an empty staff_property_type is also looked up here.
            if (SingleA.get_property_persons(staff_property_type) == null)
            {
                string mes = staff_property_type + " " + rm.GetString("in");
                mes += " " + rm.GetString("rowconstraint") + " " + def_name + " " + rm.GetString("isnotdefinedingroupproperties");
                throw (new FormatException(mes));
            }

            // In phase mode every step's shift, wildcard included, must be among the active task
            // names.
            if (phase_mode)
            {
                StringCollection SC = SingleA.get_active_task_collections(true);

                foreach (ShiftLevel SL in pattern)
                {
                    if (!SC.Contains(SL.shift))
                    {
                        string mes = SL.shift + " " + rm.GetString("in");
                        mes += " " + rm.GetString("rowconstraint") + " " + def_name + " " + rm.GetString("isnotdefinedinshiftsection");
                        throw (new FormatException(mes));
                    }
                }
            }
            else
            {
                // Outside phase mode a step passes when its shift set is non-empty or the name is
                // a phase object or phase aggregate.
                foreach (ShiftLevel SL in pattern)
                {
                    SortedSet<int> S = SingleA.get_property_shifts(SL.shift);

                    if (S == null || S.Count == 0)
                    {
                        if (!SingleA.has_phase_object(SL.shift) && !SingleA.has_phase_object_aggregate(SL.shift))
                        {
                            string mes = SL.shift + " " + rm.GetString("in");
                            mes += " " + rm.GetString("rowconstraint") + " " + def_name + " " + rm.GetString("isnotdefinedinshiftsection");
                            throw (new FormatException(mes));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Pads pattern with new ShiftLevel entries until index m exists, so any index of 0 or more
        /// can be read or edited.
        /// </summary>
        public ShiftLevel get_pattern(int m)
        {
            while (pattern.Count <= m)
            {
                pattern.Add(new ShiftLevel());
            }
            return pattern[m];
        }

        /// <summary>
        /// Pads inv_pattern with false until index m exists.
        /// </summary>
        public bool get_inv_pattern(int m)
        {
            while (inv_pattern.Count <= m)
            {
                inv_pattern.Add(false);
            }
            return inv_pattern[m];
        }


        /// <summary>
        /// Only enabled, named soft constraints register anything. The first one for a level
        /// creates map[level]["row"] with value 3, and an existing entry is never overwritten.
        /// </summary>
        public void get_solving_parameters(Dictionary<int,Dictionary<string,sw_int>> map)
        {
            if (!use)
            {
                return ;
            }

            if (def_name == "")
            {
                return ;
            }
            if (soft_constraint_level == 0)
            {
                return ;
            }
            if (!map.ContainsKey(soft_constraint_level))
            {
                map[soft_constraint_level] = new Dictionary<string, sw_int>();
                map[soft_constraint_level]["row"] = new sw_int() { value = 3 };
                return;
            }
            if (!map[soft_constraint_level].ContainsKey("row"))
            {
                map[soft_constraint_level]["row"] = new sw_int() { value = 3 };
                return;
            }
            return;
        }

        /// <summary>
        /// Counts every step, trailing wildcards included, unless pattern_minimize has run.
        /// </summary>
        public int get_max_pattern()
        {
            return pattern.Count;
        }

        /// <summary>
        /// Adds the qualified name "group.def_name" for enabled, named constraints; calc_result_row
        /// accepts the same form as its target.
        /// </summary>
        public void get_active_row_constraints(StringCollection SC,string group_name)
        {
            if (!use)
            {
                return ;
            }
            if (def_name == "")
            {
                return ;
            }
            SC.Add(group_name + "." + def_name);
            return ;
        }

        /// <summary>
        /// Groups entries by def_name; each entry pairs "group." with the staff property, so the
        /// same name used in several groups collects one entry per group.
        /// </summary>
        public void get_active_row_constraints_with_group_property(string group_name, Dictionary<string, List<string2>> dic)
        {
            if (!use)
            {
                return ;
            }
            if (def_name == "")
            {
                return ;
            }
            if (dic.ContainsKey(def_name))
            {
                dic[def_name].Add(new string2(group_name + ".", staff_property_type));
                return ;
            }
            dic[def_name] = new List<string2>();
            dic[def_name].Add(new string2(group_name + ".", staff_property_type));
            return ;
        }

        /// <summary>
        /// A null or empty set allows every day; calc_result_row passes an empty set when no first
        /// day type is set.
        /// </summary>
        private bool first_days_match(int day,SortedSet<int> first_days)
        {
            if (first_days == null)
            {
                return true;
            }
            if (first_days.Count == 0)
            {
                return true;
            }
            bool found = false;
            foreach (int i in first_days)
            {
                if (i == day)
                {
                    found = true;
                    break;
                }
            }
            return found;
        }

        /// <summary>
        /// Returns the element at position idx in ascending order, or -1 outside the range; {2, 5,
        /// 9} with idx 1 gives 5. It walks the set each time, so cost grows with idx.
        /// </summary>
        private int get_value(SortedSet<int> P, int idx)
        {
            if (idx < 0)
            {
                return -1;
            }
            if (idx >= P.Count)
            {
                return -1;
            }
            int i = 0;
            foreach (int j in P)
            {
                if (i == idx)
                {
                    return j;
                }
                i ++;
            }
            throw (new InvalidOperationException());
        }

        /// <summary>
        /// A wildcard step gives the set for "". A non-inverted step gives its own shift set, and
        /// an inverted one gives the "" set minus its own; for example {0, 1, 2, 3} minus {1} gives
        /// {0, 2, 3}.
        /// </summary>
        private SortedSet<int> get_property_shift(singleA SingleA, int m)
        {
            if (pattern[m].shift == "")
            {
                return SingleA.get_property_shifts("");
            }
            else
            {
                if (inv_pattern.Count <= m || (inv_pattern.Count > m && !inv_pattern[m]))
                {
                    return SingleA.get_property_shifts(pattern[m].shift);
                }
                else
                {
                    SortedSet<int> S1 = SingleA.get_property_shifts("");
                    SortedSet<int> S2 = SingleA.get_property_shifts(pattern[m].shift);
                    S1.ExceptWith(S2);
                    return S1;
                }
            }
        }

        /// <summary>
        /// Starts from the person's tasks; a non-inverted step keeps only the tasks in its list,
        /// and an inverted step removes them. A wildcard step keeps all of the person's tasks.
        /// </summary>
        private SortedSet<string> get_property_task(singleA SingleA, int person, int m)
        {
            if (pattern[m].shift == "")
            {
                return SingleA.get_property_tasks(person);
            }
            else
            {
                if (inv_pattern.Count <= m || (inv_pattern.Count > m && !inv_pattern[m]))
                {
                    SortedSet<string> S1 = SingleA.get_property_tasks(person);
                    SortedSet<string> S2 = SingleA.get_property_task_list(pattern[m].shift);
                    S1.IntersectWith(S2);
                    return S1;
                }
                else
                {
                    SortedSet<string> S1 = SingleA.get_property_tasks(person);
                    SortedSet<string> S2 = SingleA.get_property_task_list(pattern[m].shift);
                    S1.ExceptWith(S2);
                    return S1;
                }
            }
        }

        /// <summary>
        /// Appends one status per count: 0 for no violation, 1 for a soft violation, -1 for a hard
        /// one at level 0 or 7. Types 0 and 2 treat any count of 1 or more as a violation.
        /// Otherwise a count above max (when max is 0 or more) or below min (when min is above 0)
        /// violates; with max 3 and min 1 at level 0, 4 gives -1, 0 gives -1 and 2 gives 0.
        /// </summary>
        public void barray_add012(int counter, ref List<int> barray)
        {
            if (constraint_type == 0 || constraint_type == 2)
            {
                if (counter >= 1)
                {
                    if (soft_constraint_level == 0 || soft_constraint_level == 7)
                    {
                        barray.Add(-1);
                        return;
                    }
                    else
                    {
                        barray.Add(1);
                        return;
                    }
                }
                else
                {
                    barray.Add(0);
                    return;
                }
            }
            else
            {
                if (counter > max_value && max_value >= 0)
                {
                    if (constraint_type == 1 || constraint_type == 3)
                    {
                        if (soft_constraint_level == 0 || soft_constraint_level == 7)
                        {
                            barray.Add(-1);
                            return;
                        }
                        else
                        {
                            barray.Add(1);
                            return;
                        }
                    }
                }
                else
                {
                    if (counter < min_value && min_value > 0)
                    {
                        if (soft_constraint_level == 0 || soft_constraint_level == 7)
                        {
                            barray.Add(-1);
                            return;
                        }
                        else
                        {
                            barray.Add(1);
                            return;
                        }
                    }
                    barray.Add(0);
                    return;
                }
            }
            return;
        }

        /// <summary>
        /// A per-person max comes from the person's value for the staff property; an empty or
        /// unparsable value gives -1, which means no limit.
        /// </summary>
        private int get_vectored_max_value(singleA SingleA,int person)
        {
            if (max_staff_property == "")
            {
                return max_value;
            }
            string s = SingleA.get_staff_properties().get_key_value(person, max_staff_property);
            if (s == "")
            {
                return -1;
            }
            int n = -1;
            try
            {
                n = System.Int32.Parse(s);
            }
            catch
            {
            }
            return n;
        }

        /// <summary>
        /// Same as the max: the person's value for the property, or -1 when it is empty or
        /// unparsable, which disables the min check.
        /// </summary>
        private int get_vectored_min_value(singleA SingleA, int person)
        {
            if (min_staff_property == "")
            {
                return min_value;
            }
            string s = SingleA.get_staff_properties().get_key_value(person, min_staff_property);
            if (s == "")
            {
                return -1;
            }
            int n = -1;
            try
            {
                n = System.Int32.Parse(s);
            }
            catch
            {
            }
            return n;
        }

        /// <summary>
        /// Same rules as the two-argument overload, but the limits are looked up for the given
        /// person, so people in one group can have different bounds.
        /// </summary>
        public void barray_add012(singleA SingleA, int person, int counter, ref List<int> barray)
        {
            if (constraint_type == 0 || constraint_type == 2)
            {
                if (counter >= 1)
                {
                    if (soft_constraint_level == 0 || soft_constraint_level == 7)
                    {
                        barray.Add(-1);
                        return;
                    }
                    else
                    {
                        barray.Add(1);
                        return;
                    }
                }
                else
                {
                    barray.Add(0);
                    return;
                }
            }
            else
            {
                int mx = get_vectored_max_value(SingleA, person);
                int mn = get_vectored_min_value(SingleA, person);


                if (counter > mx && mx >= 0)
                {
                    if (constraint_type == 1 || constraint_type == 3)
                    {
                        if (soft_constraint_level == 0 || soft_constraint_level == 7)
                        {
                            barray.Add(-1);
                            return;
                        }
                        else
                        {
                            barray.Add(1);
                            return;
                        }
                    }
                }
                else
                {
                    if (counter < mn && mn > 0)
                    {
                        if (soft_constraint_level == 0 || soft_constraint_level == 7)
                        {
                            barray.Add(-1);
                            return;
                        }
                        else
                        {
                            barray.Add(1);
                            return;
                        }
                    }
                    barray.Add(0);
                    return;
                }
            }
            return;
        }

        /// <summary>
        /// Returns one text cell per person in the all-persons set and rebuilds barray in step with
        /// it; null when disabled, unnamed, or when target_cmd is neither "group.def_name" nor the
        /// bare def_name.
        /// </summary>
        public StringCollection calc_result_row(
            string group_name,
            string target_cmd,
            string option_cmd,
            List<List<ShiftLevel>> rarray,
            List<List<ShiftLevel>> sarray,
            ref List<int> barray, 
            singleA SingleA)
        {
            if (!use)
            {
                return null;
            }
            if (def_name == "")
            {
                return null;
            }

            if (group_name + "." + def_name != target_cmd && target_cmd != def_name)
            {
                return null;
            }

            StringCollection SC = new StringCollection();

            barray = new List<int>();

            SortedSet<int> P = SingleA.get_property_persons("");

            SortedSet<int> D = SingleA.get_property_days(primary_day_type);

            // Index of the last active day; in phase mode, steps that would fall on a later day
            // are skipped.
            int activeday_num = SingleA.get_active_days() - 1;

            // The empty default lets first_days_match accept every day when no first day type is
            // set.
            SortedSet<int> S1 = new SortedSet<int>();
            if (first_day_type != "")
            {
                S1 = SingleA.get_property_days(first_day_type);
            }

            SortedSet<int> end_dates = new SortedSet<int>();
            if (last_day_type != "")
            {
                end_dates = SingleA.get_property_days(last_day_type);
            }

            SortedSet<int> S2 = SingleA.get_property_persons(staff_property_type);

            // Trims trailing wildcards from the stored pattern, so every pattern.Count below is
            // the trimmed length.
            pattern_minimize();

            // Phases per day, used in phase mode to turn a day and a step into a session index.
            int num_ = SingleA.get_shift_phases_per_day();

            // ユーザ指定の実行日
            if (option_cmd != "")
            {
                // Limits the start days to those in the option day property as well; a name that
                // does not resolve is ignored.
                SortedSet<int> SS = SingleA.get_property_days(option_cmd);
                if (SS != null)
                {
                    D.IntersectWith(SS);
                }
            }

            // Each person gets exactly one cell and one status, so SC and barray stay aligned with
            // P.
            foreach (int i in P)
            {
                bool flg = false;
                foreach (int j in S2)
                {
                    if (i == j)
                    {
                        flg = true;
                        switch (constraint_type)
                        {
                            case 0:
                            case 1:
                            case 2:
                            case 3:
                            case 4:
                                {
                                    // Each start day runs the pattern across consecutive sessions:
                                    // step m lands on day did + m / num_ at session did * num_ +
                                    // m. For example, with 3 phases per day, day 4 and step 5 give
                                    // day 5 and session 17. An empty roster cell never counts, so
                                    // all steps must hold matching tasks, and only types 0 and 1
                                    // increase the count.
                                    if (phase_mode)
                                    {
                                        int counter = 0;
                                        for (int di = 0; di < D.Count; di++)
                                        {
                                            int u = 0;
                                            int did = get_value(D, di);
                                            // The day did itself is tested against the first days.
                                            if (first_days_match(did, S1))
                                            {
                                                for (int m = 0; m < pattern.Count; m++)
                                                {
                                                    // ループ制限
                                                    if (did + m / num_ <= activeday_num)
                                                    {
                                                        SortedSet<string> TS = get_property_task(SingleA, j, m);
                                                        int session_id = did * num_ + m;
                                                        string t = rarray[j][session_id].shift;
                                                        if (t == "")
                                                        {
                                                        }
                                                        else
                                                        {
                                                            if (TS.Contains(t))
                                                            {
                                                                u++;
                                                            }
                                                        }
                                                    }
                                                }
                                                if (u == pattern.Count)
                                                {
                                                    if (constraint_type <= 1)
                                                    {
                                                        counter++;
                                                    }
                                                }
                                            }
                                        }
                                        // Type 2 reports the count divided by 4.0, so 30 gives
                                        // "7.5", and always appends status 0.
                                        if (constraint_type == 2)
                                        {
                                            double counter2 = counter;
                                            counter2 /= 4.0;
                                            SC.Add(counter2.ToString());
                                            barray.Add(0);
                                        }
                                        else
                                        {
                                            SC.Add(counter.ToString());

                                            barray_add012(SingleA, j, counter, ref barray);
                                        }
                                    }
                                    else if (SingleA.get_phase_mode())
                                    {
                                        int counter = 0;
                                        for (int di = 0; di < D.Count; di++)
                                        {
                                            // Windows are runs of pattern.Count consecutive
                                            // entries of D, so gaps in D are skipped over; with 10
                                            // days and 3 steps the starts are positions 0 to 7.
                                            if (di + pattern.Count <= D.Count)
                                            {
                                                int u = 0;
                                                if (first_days_match(get_value(D, di), S1))
                                                {
                                                    int kind1 = 0;
                                                    int hours1 = 0;
                                                    for (int m = 0; m < pattern.Count; m++)
                                                    {
                                                        int cur_day = get_value(D, di + m);
                                                        // When end dates are set and the last step's day is
                                                        // not among them, continue skips the match count, so
                                                        // that window cannot match.
                                                        if (m == pattern.Count - 1 && end_dates.Count >= 1)
                                                        {
                                                            if (!end_dates.Contains(cur_day))
                                                            {
                                                                continue;
                                                            }
                                                        }
                                                        // For phased objects the check result is XORed with
                                                        // the inversion flag. kind1 and hours1 are passed by
                                                        // reference and keep the values from the last step
                                                        // that set them.
                                                        if (SingleA.is_phased_objects(pattern[m].shift))
                                                        {
                                                            bool inv__ = false;
                                                            if (inv_pattern.Count > m)
                                                            {
                                                                inv__ = inv_pattern[m];
                                                            }
                                                            bool t1 = SingleA.phase_match_check(pattern[m].shift, j, cur_day, sarray, rarray, ref kind1, ref hours1);
                                                            if (inv__ ^ t1)
                                                            {
                                                                u++;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // Non-phased steps test the shift in sarray and take
                                                            // kind1 from the shift count of that cell.
                                                            SortedSet<int> SS = get_property_shift(SingleA, m);
                                                            string ts = sarray[j][cur_day].shift;
                                                            kind1 = SingleA.get_shift_num_cnt(ts);
                                                            if (SS.Contains(SingleA.convert_to_shift_idx(ts)))
                                                            {
                                                                u++;

                                                            }
                                                        }

                                                    }
                                                    if (u == pattern.Count)
                                                    {
                                                        // On a full match, types 0 and 1 add one, type 2
                                                        // adds hours (hours1 when the first step is phased,
                                                        // otherwise the work hours of the start day's
                                                        // shift), and type 3 adds kind1.
                                                        if (constraint_type <= 1)
                                                        {
                                                            counter++;
                                                        }
                                                        else if (constraint_type == 2)
                                                        {
                                                            if (SingleA.is_phased_objects(pattern[0].shift))
                                                            {
                                                                counter += hours1;
                                                            }
                                                            else
                                                            {
                                                                int did_ = get_value(D, di);
                                                                string t = sarray[j][did_].shift;
                                                                counter += SingleA.get_work_hours(t);
                                                            }
                                                        }
                                                        else if (constraint_type == 3)
                                                        {
                                                            counter += kind1;
                                                        }
                                                    }
                                                }
                                            }
    
                                        }
                                        if (constraint_type == 2)
                                        {
                                            double counter2 = counter;
                                            counter2 /= 4.0;
                                            SC.Add(counter2.ToString());
                                            barray.Add(0);
                                        }
                                        else
                                        {
                                            SC.Add(counter.ToString());

                                            barray_add012(SingleA, j, counter, ref barray);
                                        }
                                    }
                                    else // no phase, use shift type
                                    {
                                        // Same windowing, first-day and end-day rules as the
                                        // branch above, but each step is matched against the
                                        // rarray shift through get_property_shift.
                                        int counter = 0;
                                        for (int di = 0; di < D.Count; di++)
                                        {
                                            if (di + pattern.Count <= D.Count)
                                            {
                                                int u = 0;
                                                if (first_days_match(get_value(D, di), S1))
                                                {
                                                    for (int m = 0; m < pattern.Count; m++)
                                                    {
                                                        int cur_day = get_value(D, di + m);
                                                        if (m == pattern.Count-1 && end_dates.Count >= 1)
                                                        {
                                                            if (!end_dates.Contains(cur_day))
                                                            {
                                                                continue;
                                                            }
                                                        }
                                                        SortedSet<int> SS = get_property_shift(SingleA, m);
                                                        string s = rarray[j][cur_day].shift;

                                                        if (SS.Contains(SingleA.convert_to_shift_idx(s)))
                                                        {
                                                            u++;
                                                        }
                                                    }
                                                    if (u == pattern.Count)
                                                    {
                                                        // Types 0 and 1 add one per matching window; type 2
                                                        // adds the work hours of the shift on the window's
                                                        // start day.
                                                        if (constraint_type <= 1)
                                                        {
                                                            counter++;
                                                        }
                                                        else if (constraint_type == 2)
                                                        {
                                                            int did_ = get_value(D, di);
                                                            string t = rarray[j][did_].shift;
                                                            int hours = SingleA.get_work_hours(t);
                                                            counter += hours;

                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        // As in the other branches, type 2 shows the sum divided
                                        // by 4.0 with status 0; other types show the count and get
                                        // a status from barray_add012.
                                        if (constraint_type == 2)
                                        {
                                            double counter2 = counter;
                                            counter2 /= 4.0;
                                            SC.Add(counter2.ToString());
                                            barray.Add(0);
                                        }
                                        else
                                        {
                                            SC.Add(counter.ToString());

                                            barray_add012(SingleA, j, counter, ref barray);
                                        }
                                    }
                                }
                                break;
                        }
                        break;
                    }
                }
                // A person outside the staff group gets an empty cell and status 0.
                if (flg == false)
                {
                    SC.Add("");
                    barray.Add(0);
                }
            }
            return SC;
        }
    }
}
