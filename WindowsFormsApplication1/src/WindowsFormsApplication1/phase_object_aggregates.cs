/*
 * Groups phase patterns and shifts under one aggregate name, so a person's day can match any of
 * several alternatives. phase_object_aggregates holds the aggregates. Its phase_match_check finds
 * the active aggregate with the requested name. That aggregate tries its member names in order: a
 * name singleA knows as a shift is treated as a shift, and any other name is handed to singleA.PO
 * as a phase pattern. The first member that matches adds its count and work hours to the caller's
 * totals. The collection also seeds two disabled defaults from resource strings and reports names,
 * tags and active aggregates for display.
 */
namespace WindowsFormsApplication1
{
    using ExtensionMethods;
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Resources;

    [Serializable]
    public class phase_object_aggregate
    {
        public bool use = true;
        public string name = "PhaseObjectDef";
        public string def_name = "";
        public string color = "";
        public string label = "";

        /// <summary>
        /// Each member name is either a shift name or a phase pattern name, and the list order sets
        /// matching priority.
        /// </summary>
        public List<string> phase_object_names = new List<string>();

        /// <summary>
        /// Leaves the aggregate inactive and unnamed, even though the field initializer sets use to
        /// true.
        /// </summary>
        public phase_object_aggregate()
        {
            this.use = false;
            this.def_name = "";
            this.color = "Gray";
            this.label = "";
        }

        /// <summary>
        /// Shift members are checked against sarray, which has one slot per day. Phase members pass
        /// rarray on, which phase_object reads per phase. Example: with members A and P1, if the
        /// person's day slot holds A, A's work hours and count are added and the method returns
        /// true without looking at P1. Returns false when no member matches.
        /// </summary>
        public bool phase_match_check(singleA SingleA, int person, int day, List<List<ShiftLevel>> sarray, List<List<ShiftLevel>> rarray, ref int num_cnt_, ref int work_hours_)
        {
            for (int i = 0; i < phase_object_names.Count; i++)
            {
                string ass_shift_def = phase_object_names[i];
                if (SingleA.has_shift(ass_shift_def))
                {
                    if (sarray[person][day].shift == ass_shift_def)
                    {
                        work_hours_ += SingleA.get_work_hours(ass_shift_def);
                        num_cnt_ += SingleA.get_shift_num_cnt(ass_shift_def);
                        return true;
                    }
                }
                else
                {
                    if (SingleA.PO.phase_match_check(SingleA, ass_shift_def, person, day, rarray, ref num_cnt_, ref work_hours_))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public string get_phase_object_color(string shift)
        {
            if (this.use == false) { return (""); }
            if (this.def_name != shift) { return (""); }
            return (this.color);
        }

        public bool has_phase_object(string t)
        {
            if (this.use == false) { return (false); }
            if (this.def_name == t) { return (true); }
            return (false);
        }

        public string has_phase_object_label(string t)
        {
            if (this.use == false) { return (""); }
            if (this.label == t) { return (this.def_name); }
            return (""); ;
        }

        public phase_object_aggregate(bool use_, string def_name_, string color_, string label_, List<string> mem)
        {
            // A null or empty def_name forces use to false, and def_name and label lose all
            // whitespace.
            use = ((def_name_ == null) || (def_name_ == "")) ? false : use_;
            def_name = def_name_.RemoveWhitespace();
            color = color_;
            label = label_.RemoveWhitespace();
            // Stores the caller's list itself.
            phase_object_names = mem;
        }

        /// <summary>
        /// Returns true if any member name is non-empty.
        /// </summary>
        public bool has_any_phase_object_def()
        {
            for (int i = 0; i < phase_object_names.Count; i++)
            {
                if (phase_object_names[i].Length >= 1)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Adds one tag, index -1, for an active, named aggregate with at least one non-empty
        /// member name.
        /// </summary>
        public void make_label_tag_class(List<label_tag_class> list, bool include_no_task_var = true)
        {
            if (this.use == false)
            {
                return;
            }
            if (this.def_name == "")
            {
                return;
            }
            if (has_any_phase_object_def() == false)
            {
                return;
            }
            label_tag_class tag = new label_tag_class(this.def_name, -1, this.label, this.color, false);
            list.Add(tag);
        }

        /// <summary>
        /// Adds def_name only for active, named aggregates.
        /// </summary>
        public void get_active_phase_collections(StringCollection sc)
        {
            if (this.use == false)
            {
                return;
            }
            if (this.def_name == "")
            {
                return;
            }
            sc.Add(def_name);
            return;
        }
    }

    [Serializable]
    public class phase_object_aggregates : BaseClass
    {
        public string name = "PhaseObjectAggregates";
        public List<phase_object_aggregate> members = new List<phase_object_aggregate>();

        /// <summary>
        /// Makes a copy through binary serialization, so edits to the result leave members
        /// untouched.
        /// </summary>
        public List<phase_object_aggregate> get_members_deep_copy()
        {
            return members.DeepClone();
        }

        public bool has_phase_object_aggregate(string s)
        {
            foreach (phase_object_aggregate item in members)
            {
                if (item.has_phase_object(s))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Only the first active aggregate named s is tried, and its result is returned even when
        /// false. Later aggregates with the same name are never consulted. Returns false when no
        /// active aggregate has that name.
        /// </summary>
        public bool phase_match_check(singleA SingleA, string s, int person, int day, List<List<ShiftLevel>> sarray, List<List<ShiftLevel>> rarray, ref int num_cnt_, ref int work_hours_)
        {
            foreach (phase_object_aggregate item in members)
            {
                if (item.has_phase_object(s))
                {
                    return item.phase_match_check(SingleA, person, day, sarray, rarray, ref num_cnt_, ref work_hours_);
                }
            }
            return false;
        }

        /// <summary>
        /// Matches def_name without checking use and returns the aggregate's own list, so changes
        /// to it change the aggregate. Returns null when no name matches.
        /// </summary>
        public List<string> get_phase_object_names(singleA SingleA, string s)
        {
            foreach (phase_object_aggregate item in members)
            {
                if (item.def_name == s)
                {
                    return item.phase_object_names;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns true if any aggregate, active or not, has def_name s.
        /// </summary>
        public bool is_phase_object_aggregate_member_op_not(string s)
        {
            foreach (phase_object_aggregate item in members)
            {
                if (item.def_name == s)
                {
                    return true;
                }
            }
            return false;
        }

        public void update_tasks(singleA SingleA)
        {
            StringCollection sc_tasks = new StringCollection();
            SingleA.get_task_objects().get_active_task_collections(sc_tasks);
            foreach (phase_object_aggregate item in members)
            {
            }
        }

        /// <summary>
        /// Replaces the whole list with the caller's list, without copying.
        /// </summary>
        public void set_members(List<phase_object_aggregate> mem)
        {
            members = mem;
        }

        public void update_phases(singleA SingleA)
        {
            StringCollection sc_tasks = new StringCollection();
            foreach (phase_object_aggregate item in members)
            {
            }
        }

        /// <summary>
        /// Collects tags from each aggregate in list order.
        /// </summary>
        public void make_label_tag_class(List<label_tag_class> list)
        {
            foreach (phase_object_aggregate item in members)
            {
                item.make_label_tag_class(list);
            }
        }

        /// <summary>
        /// Appends two inactive aggregates, with member names read from the resource manager. POA1
        /// covers phase_var1 and phase_var2, and POA2 covers phase_var2 and phase_var3. Existing
        /// members are kept.
        /// </summary>
        public override void initialize(singleA SingleA, ResourceManager rm)
        {
            List<string> mem = new List<string>();
            mem.Add(rm.GetString("phase_var1"));
            mem.Add(rm.GetString("phase_var2"));
            members.Add(new phase_object_aggregate(false, "POA1", "Gray", "poa1", mem));
            mem = new List<string>();
            mem.Add(rm.GetString("phase_var2"));
            mem.Add(rm.GetString("phase_var3"));
            members.Add(new phase_object_aggregate(false, "POA2", "Gray", "poa2", mem));
        }

        public void get_active_phase_collections(StringCollection sc)
        {
            foreach (phase_object_aggregate item in members)
            {
                item.get_active_phase_collections(sc);
            }
            return;
        }

        /// <summary>
        /// Gives the largest member-name count over all aggregates, active or not, and 0 for an
        /// empty collection. Example: aggregates with 2 and 3 names give 3.
        /// </summary>
        public int get_items_max()
        {
            int r = 0;
            foreach (phase_object_aggregate item in members)
            {
                int v = item.phase_object_names.Count;
                if (v > r)
                {
                    r = v;
                }
            }
            return r;
        }
    }
}
