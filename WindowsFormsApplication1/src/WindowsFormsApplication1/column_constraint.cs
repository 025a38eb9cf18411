/*
 * Represents one named column constraint of a staff schedule: a per-day limit on how many people
 * of a staff property work a shift or task, plus its soft-constraint weight levels. The setters
 * accept limit text that is an integer, a double (type 3), a dayphase vector name (types 1 and 4)
 * or otherwise a macro name, which eval_macro later resolves and validates against the singleA
 * model. After validation, draw_xml writes DateSpecificCover elements, and the get_* collectors
 * register the constraint in caller-owned dictionaries and lists. calc_result counts a finished
 * assignment per day or day-phase, returning the counts and filling barray with -1/0/1 flags
 * through barray_add0124.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Resources;
using System.Windows.Forms;
using System.Collections.Specialized;
using ExtensionMethods;

namespace WindowsFormsApplication1
{
    /// <summary>
    /// Marked Serializable; maintenance replaces null string fields with empty strings, which the
    /// getters and eval_macro rely on when they compare with "".
    /// </summary>
    [Serializable]
    public class column_constraint
    {
        /// <summary>
        /// Selects the behaviour throughout. Type 3 makes the limit setters and getters use the
        /// double fields, and types 1 and 4 let a limit name a dayphase vector. Types 0 and 2 count
        /// any assigned person as a violation and make draw_xml write a Max of 0. Type 2 alone
        /// writes NotShift/NotShiftGroup instead of Shift/ShiftGroup.
        /// </summary>
        public int constraint_type;

        // constraint_type values used by the SchedulingPeriod import
        public enum TYPES { RANGE = 1, DOUBLE = 4 }
        /// <summary>
        /// Weight level for the minimum side, and for the over-max flag of type 1 and of types 0
        /// and 2. At 0, draw_min writes no weight attribute and get_solving_parameters registers
        /// nothing for it. In barray_add0124, levels 0 and 7 produce -1 flags and any other level
        /// produces 1.
        /// </summary>
        public int soft_constraint_level;
        /// <summary>
        /// Weight level for the maximum side, used by draw_max and by the over-max flag of type 4;
        /// maintenance copies soft_constraint_level into it when task_type is null.
        /// </summary>
        public int soft_constraint_level_max;

        public string name = "ColumnConstraint";
        /// <summary>
        /// Identifier matched by check_constraint and calc_result; the constructor strips its
        /// whitespace, and an empty result disables the constraint.
        /// </summary>
        public string def_name = "";


        /// <summary>
        /// When false, check_constraint, draw_xml, eval_macro, calc_result, get_solving_parameters
        /// and the get_active collectors do nothing; get_task_soft_constraints does not check it.
        /// </summary>
        public bool use = true;
        /// <summary>
        /// Shift or shift-group name that is counted; when task_type is set, calc_result instead
        /// compares it with the phase name of each day-phase.
        /// </summary>
        public string shift_type = "";
        /// <summary>
        /// Empty selects the shift-based paths; non-empty makes calc_result count entries of this
        /// task list and makes get_task_soft_constraints key the constraint by it.
        /// </summary>
        public string task_type = "";
        /// <summary>
        /// Day property whose day indices the constraint covers; draw_xml emits one cover per
        /// index, and calc_result leaves all other days empty.
        /// </summary>
        public string primary_day_type = "";
        /// <summary>
        /// Person property whose members are counted; draw_xml writes it as Skill or SkillGroup.
        /// </summary>
        public string staff_property_type = "";

        /// <summary>
        /// Raw text of a double limit that failed double.Parse; the get_*_double methods return it
        /// in place of the number.
        /// </summary>
        string macro_max_double = "";
        string macro_min_double = "";

        /// <summary>
        /// Double limits used when constraint_type is 3; -1 marks an unset or unparsed value, and
        /// any negative value is shown as an empty string.
        /// </summary>
        public double min_double = -1;
        public double max_double = -1;

        /// <summary>
        /// Dayphase type name whose per-day values replace max_value/min_value in barray_add0124. A
        /// non-empty value also takes precedence in get_max_value/get_min_value and makes
        /// eval_macro skip the macro lookup for that side.
        /// </summary>
        public string dayphase_vec_max = "";
        public string dayphase_vec_min = "";




        /// <summary>
        /// Integer maximum; -1 means none, since every comparison requires max_value &gt;= 0.
        /// eval_macro overwrites it with the resolved macro value.
        /// </summary>
        public int max_value = -1;
        /// <summary>
        /// Text that failed int.Parse in a setter, kept as a macro name for eval_macro to resolve
        /// through the COLUMN macros.
        /// </summary>
        string macro_max_value = "";
        /// <summary>
        /// Integer minimum; only values above 0 take part in the under-minimum check, so 0 and -1
        /// both mean no lower bound there.
        /// </summary>
        public int min_value = -1;
        string macro_min_value = "";



        /// <summary>
        /// RemoveWhitespace comes from ExtensionMethods; a name that becomes empty sets use to
        /// false, so every method that checks use ignores this constraint.
        /// </summary>
        public column_constraint(string def_name_)
        {
            def_name = def_name_.RemoveWhitespace();
            if (def_name == "")
            {
                use = false;
            }
        }
        /// <summary>
        /// Normalises state before use. Null strings become empty because the getters and
        /// eval_macro test against "" and would treat null as a set value; a null dayphase_vec_min,
        /// for example, would be returned by get_min_value as the minimum.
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


            // Both doubles are 0 only if they were set that way, since they default to -1. In that
            // case they are seeded from the integer limits, e.g. min_value 2 and max_value 5 give
            // min_double 2 and max_double 5.
            if (min_double == 0 && max_double == 0)
            {
                min_double = min_value;
                max_double = max_value;
            }

            // A null task_type also copies soft_constraint_level into soft_constraint_level_max,
            // so both sides share one weight level.
            if (task_type == null)
            {
                task_type = "";
                soft_constraint_level_max = soft_constraint_level;
            }

            if (dayphase_vec_max == null)
            {
                dayphase_vec_max = "";
            }
            if (dayphase_vec_min == null)
            {
                dayphase_vec_min = "";
            }


        }
        /// <summary>
        /// True only for an enabled constraint whose whitespace-stripped def_name equals s exactly,
        /// using ordinal, case-sensitive string equality.
        /// </summary>
        public bool check_constraint(string s)
        {
            if (use == false)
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
        /// Registers this constraint in Dic under task_type, or under shift_type when task_type is
        /// empty, creating the list on the first entry. Unnamed constraints and those with both
        /// soft levels at 0 are not registered. It does not look at use.
        /// </summary>
        public void get_task_soft_constraints(
            Dictionary<string, List<column_constraint>> Dic,
            singleA SingleA
            )
        {
            //check
            if (def_name == "")
            {
                return;
            }
            if (soft_constraint_level == 0 && soft_constraint_level_max == 0)
            {
                return;
            }
            //id
            if (task_type == "")
            {
                if (Dic.ContainsKey(shift_type))
                {
                    Dic[shift_type].Add(this);
                }
                else
                {
                    List<column_constraint> List = new List<column_constraint>();
                    List.Add(this);
                    Dic[shift_type] = List;
                }
                return;
            }
            if (Dic.ContainsKey(task_type))
            {
                Dic[task_type].Add(this);
            }
            else
            {
                List<column_constraint> List = new List<column_constraint>();
                List.Add(this);
                Dic[task_type] = List;
            }

        }
        /// <summary>
        /// Builds a Date element as year-month-day, padding month and day to two digits, e.g. month
        /// 3 and day 5 become "03" and "05"; the year is written without padding.
        /// </summary>
        public string draw_date(DateTime D)
        {
            string s = "";
            s += "<Date>" + D.Year.ToString();
            s += "-";
            s += D.Month.ToString("D2");
            s += "-";
            s += D.Day.ToString("D2");
            s += "</Date>\r\n";
            return s;

        }
        /// <summary>
        /// Both helpers ask the singleA aggregates whether a name is a group, which decides between
        /// the group and the single element names in draw_xml.
        /// </summary>
        bool is_shift_aggregate_member(singleA SingleA, string T)
        {
            return SingleA.get_shift_aggregates().is_shift_aggregate_member(T);
        }
        bool is_group_aggregate_member(singleA SingleA, string T)
        {
            return SingleA.get_group_aggregates().is_group_aggregate_member(T);
        }
        /// <summary>
        /// Writes a Min element holding min_value. The weight attribute appears only for
        /// soft_constraint_level 1 or higher, and its text comes from SingleA.convert_to_weight
        /// with the "column" category.
        /// </summary>
        string draw_min(singleA SingleA)
        {
            string s = "";
            s += "<Min " ;
            if (soft_constraint_level >= 1)
            {
                s += " weight=\"";
                s += SingleA.convert_to_weight("column", soft_constraint_level);
                s += "\"";
            }
            s += ">";
            s += min_value.ToString();
            s += "</Min>";
            return s;
        }
        /// <summary>
        /// Same as draw_min for max_value, but weighted by soft_constraint_level_max.
        /// </summary>
        string draw_max(singleA SingleA)
        {
            string s = "";
            s += "<Max ";
            if (soft_constraint_level_max >= 1)
            {
                s += " weight=\"";
                s += SingleA.convert_to_weight("column", soft_constraint_level_max);
                s += "\"";
            }
            s += ">";
            s += max_value.ToString();
            s += "</Max>";
            return s;
        }
        /// <summary>
        /// Emits one DateSpecificCover per day index of primary_day_type, each holding the date,
        /// the skill or skill group, the Min/Max limits chosen by constraint_type, and the shift or
        /// shift group. A disabled constraint yields an empty string.
        /// </summary>
        public string draw_xml(singleA SingleA)
        {
            //buf
            string s = "";

            //valid
            if (use == false)
            {
                return s;
            }

            //date
            System.DateTime start_display_date = SingleA.get_date_objects().get_datetime("StartDisplayDate");
            // Day indices are offsets from StartDisplayDate, so index d becomes StartDisplayDate
            // plus d days. eval_macro throws when this day set is null; a null set here would fail
            // in the foreach.
            foreach (int d in SingleA.get_property_days(primary_day_type))
            {
                s += "<DateSpecificCover>\r\n";

                DateTime D = start_display_date.AddDays(d);
                s += draw_date(D);

                //Cover
                s += "<Cover>\r\n";

                //SkillGrp
                if (is_group_aggregate_member(SingleA, staff_property_type))
                {
                    s += "<SkillGroup>\r\n";
                    s += staff_property_type;
                    s += "</SkillGroup>";
                }
                else
                {
                    s += "<Skill>\r\n";
                    s += staff_property_type;
                    s += "</Skill>";
                }

                //value
                if (constraint_type == 1)
                {
                    // When both limits are positive, both Min and Max are written for each day.
                    if (min_value > 0 && max_value > 0)
                    {
                        s += draw_min(SingleA);
                        s += draw_max(SingleA);
                    }

                    else if (min_value <= 0 && max_value > 0)
                    {
                        // Only positive limits are written: min 0 with max 4 writes just Max, min
                        // 2 with max 0 writes just Min, and when both are 0 or negative the Cover
                        // gets no limit at all.
                        s += draw_max(SingleA);
                    }
                    else if (min_value > 0 && max_value <= 0)
                    {
                        s += draw_min(SingleA);
                    }
                }

                else if (constraint_type == 0 || constraint_type == 2) //NOT_OUTDUTY NOT_SEPARATE
                {
                    // Types 0 and 2 always export a Max of 0, and this assignment changes the
                    // stored max_value, so later get_max_value calls and barray_add0124 checks see
                    // 0 instead of the earlier limit.
                    max_value = 0;
                    s += draw_max(SingleA);
                }


                //shift
                if (constraint_type != 2)
                {
                    // Types other than 2 name the counted shift or shift group; type 2 writes the
                    // same name inside NotShift or NotShiftGroup.
                    if (is_shift_aggregate_member(SingleA, shift_type))
                    {
                        s += "<ShiftGroup>";
                        s += shift_type;
                        s += "</ShiftGroup>";
                    }
                    else
                    {
                        s += "<Shift>";
                        s += shift_type;
                        s += "</Shift>";
                    }

                    //Cover
                    s += "</Cover>\r\n";
                }
                else
                {
                    if (is_shift_aggregate_member(SingleA, shift_type))
                    {
                        s += "<NotShiftGroup>";
                        s += shift_type;
                        s += "</NotShiftGroup>";
                    }
                    else
                    {
                        s += "<NotShift>";
                        s += shift_type;
                        s += "</NotShift>";
                    }

                    //Cover
                    s += "</Cover>\r\n";
                }

                s += "</DateSpecificCover>\r\n";
            }


            return s;
        }


        /// <summary>
        /// Returns an empty string for level 0, so an unset level shows as blank.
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
        /// Parses user text into the maximum. Type 3 writes only the double field. For types 1 and
        /// 4, a name that SingleA accepts as a positive-integer dayphase type is kept in
        /// dayphase_vec_max; otherwise the vector is cleared and the plain overload parses s. For
        /// every type but 3 the parse below still runs, so a dayphase name that is not an integer
        /// also lands in macro_max_value with max_value -1. get_max_value and eval_macro give the
        /// vector precedence, so that macro is not resolved.
        /// </summary>
        public void set_max_value(singleA SingleA, string s)
        {
            if (constraint_type == 3)
            {
                set_max_double(s);
                return;
            }
            else if (constraint_type==1 || constraint_type==4)
            {
                if (SingleA.is_positive_integer_dayphase_type(s, true))
                {
                    dayphase_vec_max = s;
                }
                else
                {
                    dayphase_vec_max = "";
                    set_max_value(s);
                }
            }



            // Integer text sets max_value and clears any macro. Any other text, such as a macro
            // name, is kept as macro_max_value with max_value -1 until eval_macro resolves it;
            // e.g. "5" gives 5, while "X" leaves max_value at -1.
            try
            {
                int val = int.Parse(s);
                max_value = val;
                macro_max_value = "";
            }
            catch
            {
                macro_max_value = s;
                max_value = -1;
            }
        }

        /// <summary>
        /// Overload without dayphase handling: type 3 writes the double field, and every other type
        /// parses an integer or keeps the text as a macro name.
        /// </summary>
        public void set_max_value(string s)
        {
            if (constraint_type == 3)
            {
                set_max_double(s);
                return;
            }

            try
            {
                int val = int.Parse(s);
                max_value = val;
                macro_max_value = "";
            }
            catch
            {
                macro_max_value = s;
                max_value = -1;
            }
        }
        /// <summary>
        /// Parses a double limit in the current culture's number format; text that does not parse
        /// is kept in macro_max_double, and max_double becomes -1.
        /// </summary>
        public void set_max_double(string s)
        {
            try
            {
                double val = double.Parse(s);
                max_double = val;
                macro_max_double = "";
            }
            catch
            {
                macro_max_double = s;
                max_double = -1;
            }


        }
        
        /// <summary>
        /// Returns the minimum as the user entered it, in priority order: dayphase vector name,
        /// unresolved macro name, the number if it is 0 or more, else "". Type 3 reads the double
        /// fields instead. eval_macro does not clear the macro name, so the name is still returned
        /// after resolution.
        /// </summary>
        public string get_min_value()
        {
            if (constraint_type == 3)
            {
                return get_min_double();
            }

            if (dayphase_vec_min != "")
            {
                return dayphase_vec_min;
            }
            if (macro_min_value != "")
            {
                return macro_min_value;
            }
            if (min_value >= 0)
            {
                return min_value.ToString();
            }
            return "";
        }
        /// <summary>
        /// Same order for the double minimum: unparsed text first, then a non-negative number, else
        /// an empty string.
        /// </summary>
        public string get_min_double()
        {
            if (macro_min_double != "")
            {
                return macro_min_double;
            }
            if (min_double >= 0)
            {
                return min_double.ToString();
            }
            return "";
        }


        /// <summary>
        /// Mirrors the two-argument set_max_value for the minimum. It tests the dayphase type with
        /// false instead of true and writes dayphase_vec_min, macro_min_value and min_value.
        /// </summary>
        public void set_min_value(singleA SingleA, string s)
        {
            if (constraint_type == 3)
            {
                set_min_double(s);
                return;
            }
            else if (constraint_type == 1 || constraint_type == 4)
            {
                if (SingleA.is_positive_integer_dayphase_type(s, false))
                {
                    dayphase_vec_min = s;
                }
                else
                {
                    dayphase_vec_min = "";
                    set_min_value(s);
                }
            }
            // As in set_max_value, this parse runs for every type but 3, after any dayphase
            // handling above.
            try
            {
                int val = int.Parse(s);
                min_value = val;
                macro_min_value = "";
            }
            catch
            {
                macro_min_value = s;
                min_value = -1;
            }
        }
        /// <summary>
        /// Plain minimum parse: integers go to min_value, and other text goes to macro_min_value
        /// with min_value -1; type 3 uses the double field.
        /// </summary>
        public void set_min_value(string s)
        {
            if (constraint_type == 3)
            {
                set_min_double(s);
                return;
            }

            try
            {
                int val = int.Parse(s);
                min_value = val;
                macro_min_value = "";
            }
            catch
            {
                macro_min_value = s;
                min_value = -1;
            }
        }
        /// <summary>
        /// Double minimum parse; a failure keeps the text and sets min_double to -1.
        /// </summary>
        public void set_min_double(string s)
        {
            try
            {
                double val = double.Parse(s);
                min_double = val;
                macro_min_double = "";
            }
            catch
            {
                macro_min_double = s;
                min_double = -1;
            }
        }

        /// <summary>
        /// Maximum counterpart of get_min_value, with the same priority: vector, macro,
        /// non-negative number, then an empty string.
        /// </summary>
        public string get_max_value()
        {
            if (constraint_type == 3)
            {
                return get_max_double();
            }

            if (dayphase_vec_max != "")
            {
                return dayphase_vec_max;
            }
            if (macro_max_value != "")
            {
                return macro_max_value;
            }
            if (max_value >= 0)
            {
                return max_value.ToString();
            }
            return "";
        }
        /// <summary>
        /// Double maximum, returned in the same order as get_min_double.
        /// </summary>
        public string get_max_double()
        {
            if (macro_max_double != "")
            {
                return macro_max_double;
            }
            if (max_double >= 0)
            {
                return max_double.ToString();
            }
            return "";
        }


        /// <summary>
        /// Validates an enabled, named constraint against the model and resolves its macro limits.
        /// On the first problem found it throws FormatException with a message built from rm
        /// strings. Checks run in order: dayphase vectors must be known types, then macros are
        /// resolved, then max must not be below min, then the day and person properties must exist.
        /// draw_xml and calc_result iterate those two sets.
        /// </summary>
        public void eval_macro(singleA SingleA, ResourceManager rm)
        {
            if (use == false)
            {
                return;
            }
            if (def_name == "")
            {
                return;
            }

            bool def_max = false;
            bool def_min = false;
            // A non-empty vector must still be a positive-integer dayphase type; def_max and
            // def_min record this so the macro and range checks below skip that side.
            if (dayphase_vec_max != "")
            {
                def_max= SingleA.is_positive_integer_dayphase_type(dayphase_vec_max, true);
                if (def_max==false)
                {
                    throw new FormatException(dayphase_vec_max + rm.GetString("isnotdefinedintaskschedule"));
                }
            }
            if (dayphase_vec_min != "")
            {
                def_min = SingleA.is_positive_integer_dayphase_type(dayphase_vec_min, false);
                if (def_min==false)
                {
                    throw new FormatException(dayphase_vec_min + rm.GetString("isnotdefinedintaskschedule"));
                }
            }


            // Macro names are resolved only for sides without a vector, and the resolved value
            // replaces the -1 the setter left.
            if (macro_max_value != "" && def_max == false)
            {
                max_value = SingleA.get_macros().get_macro_value(macro_max_value, macro.Type.COLUMN);
               
            }

            if (macro_min_value != "" && def_min == false)
            {
                min_value = SingleA.get_macros().get_macro_value(macro_min_value, macro.Type.COLUMN);
            }


            // The range check runs only when both limits are set and neither comes from a vector:
            // min 5 with max 3 throws, min 3 with max 3 passes, and max -1 skips the check.
            if (max_value >=0 && min_value >=0 && max_value < min_value && def_max==false && def_min==false)
            {
                string s = rm.GetString("invalidmaxmin");
                s += " ";
                s += rm.GetString("columnconstraint");
                s += " ";
                s += def_name;


                throw new FormatException(s);
            }


            // A null day set means primary_day_type is not a defined day property. The message
            // joins, with spaces, the type name, the localized "in" and "columnconstraint" texts,
            // def_name and a localized suffix.
            if (SingleA.get_property_days(primary_day_type) == null)
            {
                string s = primary_day_type;
                s += " ";
                s+=rm.GetString("in");
                s += " ";
                s += rm.GetString("columnconstraint");
                s += " " ;
                s += def_name;
                s += " ";
                s+=rm.GetString("isnotdefinedindayssection");

                throw new FormatException(s);
            }
            // Same check and message shape for staff_property_type against the person properties.
            if (SingleA.get_property_persons(staff_property_type) == null)
            {
                string s = staff_property_type;
                s += " ";
                s += rm.GetString("in");
                s += " ";
                s += rm.GetString("columnconstraint");
                s += " ";
                s += def_name;
                s += " ";
                s += rm.GetString("isnotdefinedingroupproperties");

                throw new FormatException(s);
            }





        }
        /// <summary>
        /// Ensures map holds a "column" entry with value 3 under each soft level of 1 or more,
        /// creating the inner dictionary when needed and never overwriting an existing entry. With
        /// soft_constraint_level 2 and soft_constraint_level_max 2, the first block creates
        /// map[2]["column"] and the second finds it and adds nothing.
        /// </summary>
        public void get_solving_parameters(Dictionary<int, Dictionary<string, sw_int>> map)
        {
            if (use == false)
            {
                return;
            }
            if (def_name == "")
            {
                return;
            }
            if (soft_constraint_level == 0 && soft_constraint_level_max == 0)
            {
                return;
            }
            if (soft_constraint_level >= 1)
            { 
                if (map.ContainsKey(soft_constraint_level))
                {
                    if (!map[soft_constraint_level].ContainsKey("column"))
                    {
                        map[soft_constraint_level]["column"] = new sw_int() { value = 3 };
                    }
                }
                else
                {
                    map[soft_constraint_level] = new Dictionary<string, sw_int>();
                    map[soft_constraint_level]["column"] = new sw_int() { value = 3 };
                }
            }
            if (soft_constraint_level_max >= 1)
            {
                if (map.ContainsKey(soft_constraint_level_max))
                {
                    if (!map[soft_constraint_level_max].ContainsKey("column"))
                    {
                        map[soft_constraint_level_max]["column"] = new sw_int() { value = 3 };
                        return;
                    }
                }
                else
                {
                    map[soft_constraint_level_max] = new Dictionary<string, sw_int>();
                    map[soft_constraint_level_max]["column"] = new sw_int() { value = 3 };
                }
            }




        }
         
        /// <summary>
        /// Adds "group_name.def_name" for an enabled, named constraint; this is the same qualified
        /// form that calc_result accepts as target_cmd.
        /// </summary>
        public void get_active_column_constraints(System.Collections.Specialized.StringCollection SC,
            string group_name)
        {
            if (use == false)
            {
                return;
            }
            if (def_name == "")
            {
                return;
            }
            SC.Add(group_name + "." + def_name);
        }

        /// <summary>
        /// Groups entries by def_name. Each call appends a string2 holding the group name plus a
        /// trailing dot and this constraint's primary_day_type, creating the list for a new name,
        /// so the same def_name in several groups collects several entries.
        /// </summary>
        public void get_active_column_constraints_with_group_property(
            System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string2>> dic,
            string group_name)
        {
            if (use == false)
            {
                return;
            }
            if (def_name == "")
            {
                return;
            }

            if (dic.ContainsKey(def_name) == false)
            {
                dic[def_name] = new List<string2>();
            }
            dic[def_name].Add(new string2(group_name + ".", this.primary_day_type));

        }
        /// <summary>
        /// Appends a flag for one counted value using the stored integer limits: 0 when satisfied,
        /// otherwise -1 when the relevant level is 0 or 7 and 1 for any other level. For types 0,
        /// 1, 2 and 4, each call appends exactly one entry, which keeps barray aligned with the
        /// result strings in calc_result.
        /// </summary>
        public void barray_add0124(int counter, ref List<int> barray)
        {
            // Types 0 and 2 allow nobody: any counter of 1 or more is flagged, weighted by
            // soft_constraint_level.
            if (constraint_type == 0 || constraint_type == 2)
            {
                if (counter >= 1)
                {
                    if (soft_constraint_level == 0 || soft_constraint_level == 7)
                    {
                        barray.Add(-1);
                    }
                    else
                    {
                        barray.Add(1);
                    }
                }
                else
                {
                    barray.Add(0);
                }
            }
            else
            {
                // The over-max test needs max_value >= 0, so -1 disables it; max 3 flags counter 4
                // but not counter 3. Type 1 weighs this by soft_constraint_level and type 4 by
                // soft_constraint_level_max.
                if (counter > max_value && max_value >= 0)
                {
                    if (constraint_type == 1)
                    {
                        if (soft_constraint_level == 0 || soft_constraint_level == 7)
                        {
                            barray.Add(-1);
                        }
                        else
                        {
                            barray.Add(1);
                        }
                    }
                    if (constraint_type == 4)
                    {
                        if (soft_constraint_level_max == 0 || soft_constraint_level_max == 7)
                        {
                            barray.Add(-1);
                        }
                        else
                        {
                            barray.Add(1);
                        }
                    }
                }
                else if (counter < min_value && min_value > 0)
                {
                    // Reached only when the counter is not over the maximum. The test needs
                    // min_value > 0, so min 2 flags counter 1 while min 0 never flags; both types
                    // weigh it by soft_constraint_level.
                    if (soft_constraint_level == 0 || soft_constraint_level == 7)
                    {
                        barray.Add(-1);
                    }
                    else
                    {
                        barray.Add(1);
                    }
                }

                else
                {
                    barray.Add(0);
                }
            }

        }
        /// <summary>
        /// Same flagging as the counter-only overload, but for types other than 0 and 2 the limits
        /// come from get_vectored_max_value and get_vectored_min_value, so a dayphase vector can
        /// give each day its own bound.
        /// </summary>
        public void barray_add0124(singleA SingleA, int day, int counter, ref List<int> barray)
        {
            if (constraint_type == 0 || constraint_type == 2)
            {
                if (counter >= 1)
                {
                    if (soft_constraint_level == 0 || soft_constraint_level == 7)
                    {
                        barray.Add(-1);
                    }
                    else
                    {
                        barray.Add(1);
                    }
                }
                else
                {
                    barray.Add(0);
                }
            }
            else
            {
                int col_max_value = get_vectored_max_value(SingleA, day);
                int col_min_value = get_vectored_min_value(SingleA, day);

                if (counter > col_max_value && col_max_value >= 0)
                {
                    if (constraint_type == 1)
                    {
                        if (soft_constraint_level == 0 || soft_constraint_level == 7)
                        {
                            barray.Add(-1);
                        }
                        else
                        {
                            barray.Add(1);
                        }
                    }
                    if (constraint_type == 4)
                    {
                        if (soft_constraint_level_max == 0 || soft_constraint_level_max == 7)
                        {
                            barray.Add(-1);
                        }
                        else
                        {
                            barray.Add(1);
                        }
                    }
                }
                else if (counter < col_min_value && col_min_value > 0)
                {
                    if (soft_constraint_level == 0 || soft_constraint_level == 7)
                    {
                        barray.Add(-1);
                    }
                    else
                    {
                        barray.Add(1);
                    }
                }

                else
                {
                    barray.Add(0);
                }
            }

        }
        /// <summary>
        /// Returns max_value when no vector is set; otherwise it looks up the day's value through
        /// SingleA.TSch. An empty or non-integer value gives -1, which the over-max test treats as
        /// no limit.
        /// </summary>
        int get_vectored_max_value(singleA SingleA, int day)
        {

            if (dayphase_vec_max == "")
            {
                return max_value;
            }
            string word = SingleA.TSch.get_key_value_max(SingleA, day,
                this.shift_type, dayphase_vec_max, this.staff_property_type);
            if (word == "")
            { 
                return -1; 
            }


            int counter = -1;
            try
            {
                counter = int.Parse(word);
            }
            catch { }
            return counter;
        }

        /// <summary>
        /// Minimum counterpart: an empty or non-integer value gives 0, which the under-min test
        /// (min &gt; 0) treats as no limit.
        /// </summary>
        int get_vectored_min_value(singleA SingleA, int day)
        {

            if (dayphase_vec_min == "")
            {
                return min_value;
            }
            string word = SingleA.TSch.get_key_value_min(SingleA, day,
                this.shift_type, dayphase_vec_min, this.staff_property_type);
            if (word == "")
            {
                return 0;
            }


            int counter = 0;
            try
            {
                counter = int.Parse(word);
            }
            catch { }
            return counter;
        }

        /// <summary>
        /// Evaluates this constraint over an assignment and returns one string per day or day-phase
        /// holding the count or hours, while barray, passed by ref, receives a parallel list of
        /// flags. Returns null when the constraint is disabled or unnamed, or when target_cmd
        /// matches neither "group_name.def_name" nor def_name. Without tasks, the path reads rarray
        /// by day; with tasks but no task_type, it reads sarray by day and repeats each value per
        /// phase; with a task_type, it reads rarray by day-phase against the task list.
        /// </summary>
        public StringCollection calc_result(string group_name, string target_cmd, string option_cmd,
            List<List<ShiftLevel>> rarray, List<List<ShiftLevel>> sarray, ref List<int> barray,
            singleA SingleA, ref bool covered_ranges_required)
        {
            if (use == false)
            {
                return null;
            }
            if (def_name == "")
            {
                return null;
            }
            if (group_name + "." + def_name != target_cmd && def_name != target_cmd)
            {
                return null;
            }

            //staff_property
            //filter
            System.Collections.Generic.SortedSet<int> staff = SingleA.get_property_persons(staff_property_type);

            // Path without tasks: rarray is indexed [person][day], and a person counts when the
            // index of their shift is in the shift property's set.
            if (!SingleA.has_task())
            {
                //Day
                System.Collections.Generic.SortedSet<int> all_set = SingleA.get_property_days("");
                System.Collections.Generic.SortedSet<int> day_set = SingleA.get_property_days(primary_day_type);


                System.Collections.Generic.SortedSet<int> shift_set = SingleA.get_property_shifts(shift_type);

                //C_num
                if (option_cmd != "")
                {
                    // IntersectWith changes staff in place, keeping only persons who are also in
                    // the option_cmd property.
                    System.Collections.Generic.SortedSet<int> option_set = SingleA.get_property_persons(option_cmd);
                    staff.IntersectWith(option_set);
                }


                //result
                barray = new List<int>();
                StringCollection result = new StringCollection();

                // all_set holds every day index. Each day in the primary day set gets its entry
                // from the switch, and any other day gets "" and flag 0, so for the handled types
                // result and barray have one element per day. day_set is a SortedSet, so at most
                // one D matches each A.
                foreach (int A in all_set)
                {
                    bool day_flg = false;
                    foreach (int D in day_set)
                    {
                        if (A == D)
                        {
                            day_flg = true;
                            switch (constraint_type)
                            {
                                case (int)column_constraint_types.NOT_OUTDUTY:
                                case (int)column_constraint_types.NOT_AVERAGE_SMOOTH:
                                case (int)column_constraint_types.NOT_SEPARATE:
                                case (int)column_constraint_types.AVERAGE_SMOOTH_NOT_ZERO:
                                    int counter = 0;
                                foreach (int N in staff)
                                {
                                    string shift = rarray[N][A].shift;
                                    int idx = SingleA.convert_to_shift_idx(shift);
                                    if (shift_set.Contains(idx))
                                    {
                                        counter++;
                                    }
                                }
                                result.Add(counter.ToString());
                                // When NOT_SEPARATE finds every selected person on the shift, the
                                // flag is computed from a counter of 0 against the stored limits;
                                // otherwise the real count is checked against the day's limits.
                                if (constraint_type == (int)column_constraint_types.NOT_SEPARATE
                                    && staff.Count == counter)
                                {
                                    barray_add0124(0, ref barray);
                                }
                                else
                                {
                                    barray_add0124(SingleA, A, counter, ref barray);
                                }
                                break;
                                case (int)column_constraint_types.AVERAGE_SMOOTH:
                                    int hours = 0;
                                    foreach (int N in staff)
                                    {
                                        string shift = rarray[N][A].shift;
                                        int idx = SingleA.convert_to_shift_idx(shift);
                                        if (shift_set.Contains(idx))
                                        {
                                            hours += SingleA.get_work_hours(shift);
                                        }
                                    }
                                    // Work hours of the matching shifts are summed and divided by
                                    // 4 before printing, e.g. 10 hours give "2.5"; this case never
                                    // raises a flag.
                                    double d = hours;
                                    d /= 4;
                                    result.Add(d.ToString());
                                    barray.Add(0);
                                    break;
                                default:
                                    break;
                            }
                            
                        }

                    }
                    if (day_flg == false)
                    {
                        result.Add("");
                        barray.Add(0);
                    }
                }
                return result;
            }

            // Task model without a task_type: it counts by day, then repeats each day's value and
            // flag once per phase, so the output has phases-per-day entries for every day.
            if (task_type == "")
            {

                //Day
                System.Collections.Generic.SortedSet<int> all_set = SingleA.get_property_days("");
                System.Collections.Generic.SortedSet<int> day_set = SingleA.get_property_days(primary_day_type);


                //limit
                System.Collections.Generic.SortedSet<int> shift_set = null;
                int phase_num = SingleA.get_phases().get_phases_per_day();
                if (phase_num>1)
                {
                    // More than one phase per day sets the caller's ref flag to true; this method
                    // never sets it back to false.
                    covered_ranges_required = true;
                }


                // shift_set stays null for phased shift types, whose people are matched with
                // phase_match_check below instead.
                if (SingleA.is_phased_objects(shift_type) == false)
                {
                    shift_set = SingleA.get_property_shifts(shift_type);
                }


                //C_num
                if (option_cmd != "")
                {
                    System.Collections.Generic.SortedSet<int> option_set = SingleA.get_property_persons(option_cmd);
                    staff.IntersectWith(option_set);
                }


                //result
                barray = new List<int>();
                StringCollection result = new StringCollection();

                foreach (int A in all_set)
                {
                    bool day_flg = false;
                    foreach (int D in day_set)
                    {
                        if (A == D)
                        {
                            day_flg = true;
                            switch (constraint_type)
                            {
                                case (int)column_constraint_types.NOT_OUTDUTY:
                                case (int)column_constraint_types.NOT_AVERAGE_SMOOTH:
                                case (int)column_constraint_types.NOT_SEPARATE:
                                case (int)column_constraint_types.AVERAGE_SMOOTH_NOT_ZERO:
                                    {
                                        int counter = 0;
                                        foreach (int N in staff)
                                        {
                                            if (SingleA.is_phased_objects(shift_type))
                                            {
                                                int start_phase = 0;
                                                int num_phase = 0;
                                                // For a phased shift type, a person counts once if
                                                // phase_match_check succeeds; in the hours case
                                                // below, num_phase from the same call is added
                                                // instead of work hours.
                                                if (SingleA.phase_match_check(shift_type,N,A,sarray,rarray,
                                                    ref start_phase, ref num_phase
                                                    ))
                                                {
                                                    counter += 1;
                                                }
                                            }
                                            else
                                            { 
                                                // This branch reads sarray, not rarray, at
                                                // [person][day].
                                                string shift = sarray[N][A].shift;
                                                int idx = SingleA.convert_to_shift_idx(shift);
                                                if (shift_set.Contains(idx))
                                                {
                                                    counter++;                                                
                                                }
                                            }
                                        }
                                        // Each value is repeated phase_num times, e.g. a count of
                                        // 3 with 2 phases adds "3" twice and two flags.
                                        for (int k = 0; k < phase_num; k++)
                                        {
                                            result.Add(counter.ToString());
                                        }
                                        if (constraint_type == (int)column_constraint_types.NOT_SEPARATE
                                            && staff.Count == counter)
                                        {
                                            for (int k = 0; k < phase_num; k++)
                                            {
                                                barray_add0124(0, ref barray);
                                            }
                                        }
                                        else
                                        {
                                            for (int k = 0; k < phase_num; k++)
                                            {
                                                barray_add0124(SingleA, A, counter, ref barray);
                                            }
                                        }
                                    }
                                    break;
                                case (int)column_constraint_types.AVERAGE_SMOOTH:
                                    {
                                        int hours = 0;
                                        foreach (int N in staff)
                                        {
                                            if (SingleA.is_phased_objects(shift_type))
                                            {
                                                int start_phase = 0;
                                                int num_phase = 0;
                                                if (SingleA.phase_match_check(shift_type, N, A, sarray, rarray,
                                                    ref start_phase, ref num_phase
                                                    ))
                                                {
                                                    hours += num_phase;
                                                }
                                            }
                                            else
                                            { 
                                                string shift = sarray[N][A].shift;
                                                int idx = SingleA.convert_to_shift_idx(shift);
                                                if (shift_set.Contains(idx))
                                                {
                                                    hours += SingleA.get_work_hours(shift);
                                                }
                                            }
                                        }
                                        double d = hours;
                                        d /= 4;
                                        for (int k = 0; k < phase_num; k++)
                                        {
                                            result.Add(d.ToString());
                                            barray.Add(0);
                                        }
                                    }
                                    break;
                                default:
                                    break;
                            }

                        }

                    }
                    // Days outside the primary day set also get phase_num empty entries, which
                    // keeps the day-phase layout.
                    if (day_flg == false)
                    {
                        for (int k = 0; k < phase_num; k++)
                        {
                            result.Add("");
                            barray.Add(0);
                        }
                    }
                }
                return result;
            }


            // Path with a task_type: rarray is read at [person][day-phase index], and a person
            // counts when their entry is in the task list of task_type.
            System.Collections.Generic.SortedSet<int> all_dd = SingleA.get_property_days("");
            System.Collections.Generic.SortedSet<DateTime> all_tt = SingleA.get_property_datetime("");
            System.Collections.Generic.SortedSet<int> day_set1 = SingleA.get_property_days(primary_day_type);

            int dpn = SingleA.get_phases().get_phases_per_day();

            //persons
            if (option_cmd != "")
            {
                System.Collections.Generic.SortedSet<int> option_set = SingleA.get_property_persons(option_cmd);
                staff.IntersectWith(option_set);
            }






            //task
            System.Collections.Generic.SortedSet<string> shift_set1 = SingleA.get_property_task_list(task_type);

            //result
            barray = new List<int>();
            StringCollection result1 = new StringCollection();

            // A day-phase index splits into a date and a phase, e.g. with 3 phases per day index 7
            // is day 2, phase 1. Only phases whose name equals shift_type are evaluated; every
            // other phase adds "" and flag 0.
            for (int A = 0; A < SingleA.get_active_day_phases(); A++)
            {

                int date_idx = A / dpn;
                int phase_idx = A % dpn;
                if (SingleA.get_phase_name(phase_idx) != shift_type)
                {
                    result1.Add("");
                    barray.Add(0);
                    continue;
                }

                bool target_flg = false;
                foreach (int D in day_set1)
                {
                    if (date_idx == D)
                    {
                        target_flg = true;
                        switch (constraint_type)
                        {
                            case (int)column_constraint_types.NOT_OUTDUTY:
                            case (int)column_constraint_types.NOT_AVERAGE_SMOOTH:
                            case (int)column_constraint_types.NOT_SEPARATE:
                            case (int)column_constraint_types.AVERAGE_SMOOTH_NOT_ZERO:
                                int counter = 0;
                                foreach (int N in staff)
                                {
                                    string shift = rarray[N][A].shift;
                                    if (shift_set1.Contains(shift))
                                    {
                                        counter++;
                                    }
                                }
                                // Unlike the day paths, a full NOT_SEPARATE match here also writes
                                // "0" as the result text instead of the count.
                                if (constraint_type == (int)column_constraint_types.NOT_SEPARATE
            && staff.Count == counter)
                                {
                                    result1.Add("0");
                                    barray_add0124(0, ref barray);
                                }
                                else
                                {
                                    result1.Add(counter.ToString());
                                    barray_add0124(SingleA, date_idx, counter, ref barray);
                                }


                                break;
                            case (int)column_constraint_types.AVERAGE_SMOOTH:
                                int hours = 0;
                                foreach (int N in staff)
                                {
                                    string shift = rarray[N][A].shift;
                                    // Hours are summed only where the entry equals task_type
                                    // itself, not any member of the task list, and are then
                                    // divided by 4 as in the other paths.
                                    if (shift == task_type)
                                    {
                                        hours += SingleA.get_work_hours(shift);
                                    }
                                }
                                double d = hours;
                                d /= 4;
                                result1.Add(d.ToString());
                                barray.Add(0);
                                break;
                            default:
                                break;
                        }
                    }

                }
                // Phases with the matching name but outside the primary day set get "" and flag 0.
                if (target_flg == false)
                {
                    result1.Add("");
                    barray.Add(0);
                }
            }
            return result1;
        }











    }
}
