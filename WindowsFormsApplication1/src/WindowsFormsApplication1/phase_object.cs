/*
 * Defines a phase pattern: a named list of task names, one per phase of a day, that a person's day
 * can be tested against. set_sorted_set turns the task names into per-phase sets of task indices
 * through singleA. phase_match_check then compares each phase slot of the person's row against
 * those sets, so set_sorted_set must run first. A matched pattern adds its num_cnt and, when set,
 * its work_hours to the caller's totals. The lookup and label helpers respond only while use is
 * true, and make_label_tag_class emits one display tag for the pattern.
 */
namespace WindowsFormsApplication1
{
    using ExtensionMethods;
    using System;
    using System.Collections.Generic;

    [Serializable]
    public class phase_object
    {
        public bool use = true;
        public string name = "PhaseObjectDef";
        public string def_name = "";
        public bool auto_schedule = true;
        public string color = "";
        public string label = "";
        public List<string> tasks = new List<string>();
        /// <summary>
        /// Holds one set per phase, built by set_sorted_set. An empty set places no restriction on
        /// that phase.
        /// </summary>
        private List<SortedSet<int>> task_sets = new List<SortedSet<int>>();
        public int num_cnt = 1;
        public int work_hours = -1;

        /// <summary>
        /// The field initializers set use to true, but this constructor resets it to false, so a
        /// default-built pattern is inactive. work_hours stays at -1.
        /// </summary>
        public phase_object()
        {
            this.use = false;
            this.def_name = "";
            this.color = "Gray";
            this.label = "";
            this.num_cnt = 1;
        }

        /// <summary>
        /// Matches only if every restricted phase of that person's day holds an allowed task index.
        /// On success it adds this pattern's count and, when set, its hours; on failure the ref
        /// totals are untouched.
        /// </summary>
        public bool phase_match_check(singleA SingleA, int person, int day, List<List<ShiftLevel>> rarray, ref int num_cnt_, ref int work_hours_)
        {
            int sps = SingleA.get_shift_phases_per_day();
            for (int p = 0; p < sps; p++)
            {
                // Rows hold one slot per phase, so day 3 with 2 phases per day reads slots 6 and
                // 7.
                int d = day * sps + p;
                string ass_shift_def = rarray[person][d].shift;
                // get_item gives the task's position among task objects whose use is true, or -1
                // for a name with no such task.
                int task_no = SingleA.TO.get_item(ass_shift_def);
                if (task_sets[p].Count != 0)
                {
                    if (task_sets[p].Contains(task_no) == false)
                    {
                        return false;
                    }
                }
            }
            num_cnt_ += this.num_cnt;
            // work_hours defaults to -1, meaning unset; an unset pattern adds no hours.
            if (this.work_hours >= 0)
            {
                work_hours_ += this.work_hours;
            }
            return true;
        }

        /// <summary>
        /// Returns a color only for an active pattern whose def_name equals shift; otherwise it
        /// returns an empty string.
        /// </summary>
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

        /// <summary>
        /// Does a reverse lookup from label to def_name. It returns an empty string when the
        /// pattern is inactive or the label differs.
        /// </summary>
        public string has_phase_object_label(string t)
        {
            if (this.use == false) { return (""); }
            if (this.label == t) { return (this.def_name); }
            return (""); ;
        }

        public phase_object(bool use_, string def_name_, string color_, string label_, List<string> mem, int num_cnt_)
        {
            // A null or empty def_name forces use to false, whatever use_ says.
            use = ((def_name_ == null) || (def_name_ == "")) ? false : use_;
            // Whitespace is stripped from def_name and label, so the == comparisons in the lookups
            // match only the stripped forms.
            def_name = def_name_.RemoveWhitespace();
            color = color_;
            label = label_.RemoveWhitespace();
            // Stores the caller's list itself, not a copy.
            tasks = mem;
            num_cnt = num_cnt_;
            auto_schedule = true;
        }

        /// <summary>
        /// Rebuilds task_sets with exactly one entry per phase of the day. Phase p takes the index
        /// set that singleA gives for tasks[p], and phases past the end of tasks get an empty set.
        /// Entries of tasks beyond the phase count are ignored. Does nothing when use is false,
        /// which leaves task_sets as it was. Recreates the list if it is null.
        /// </summary>
        public void set_sorted_set(singleA SingleA)
        {
            if (!use) { return; }
            int sps = SingleA.get_shift_phases_per_day();
            if (task_sets == null)
            {
                task_sets = new List<SortedSet<int>>();
            }
            task_sets.Clear();
            for (int p = 0; p < sps; p++)
            {
                if (tasks.Count > p)
                {
                    string task_key = (tasks[p]);
                    SortedSet<int> set = SingleA.get_sorted_set(task_key);
                    task_sets.Add(set);
                }
                else
                {
                    SortedSet<int> set = new SortedSet<int>();
                    task_sets.Add(set);
                }
            }
        }

        /// <summary>
        /// Returns true when at least one phase names a task; a list made only of empty strings
        /// counts as none.
        /// </summary>
        public bool has_any_task_def()
        {
            for (int i = 0; i < tasks.Count; i++)
            {
                if (tasks[i].Length >= 1)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Adds a single tag with index -1, so make_label_tag shows the bare label. Inactive,
        /// unnamed or task-less patterns add nothing.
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
            if (has_any_task_def() == false)
            {
                return;
            }
            label_tag_class tag = new label_tag_class(this.def_name, -1, this.label, this.color, false);
            list.Add(tag);
        }
    }
}
