/*
 * Keeps the list of task definitions and answers lookups on it for the rest of the program. A task
 * counts as active when use is true and def_name is non-empty. Task indices are positions among
 * members with use true, so get_item and convert_to_task_idx shift when earlier tasks are
 * disabled. set_members swaps in a new list, then tells staff properties and task aggregates about
 * the change. Each task_object carries a main label and color plus alternate label and color
 * slots, which label tags, ShiftLevel lookups and the phase-label check use. The name NoTaskVar is
 * handled specially in several places.
 */
namespace WindowsFormsApplication1
{
    using ExtensionMethods;
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Resources;

    [Serializable]
    public class task_objects : BaseClass
    {
        public string name = "Task Objects";
        public List<task_object> members = new List<task_object>();

        /// <summary>
        /// Set from an int flag, and only the value 1 turns it on.
        /// </summary>
        private bool use_another_names_as_phased_task_label = false;
        public void set_use_another_names_as_phased_task_label(int set)
        {
            if (set == 1)
            {
                use_another_names_as_phased_task_label = true;
            }
            else
            {
                use_another_names_as_phased_task_label = false;
            }
        }

        public bool get_use_another_names_as_phased_task_label()
        {
            return (use_another_names_as_phased_task_label);
        }

        /// <summary>
        /// Makes an independent copy through binary serialization.
        /// </summary>
        public List<task_object> get_members_deep_copy()
        {
            return members.DeepClone();
        }

        /// <summary>
        /// Returns the position of s among members with use true, or -1. Example: members A (used),
        /// B (unused) and C (used) give C index 1.
        /// </summary>
        public int get_item(string s)
        {
            int r = 0;
            foreach (task_object item in members)
            {
                if (item.use == false) { continue; }
                if (item.def_name == s)
                {
                    return r;
                }
                r++;
            }
            return (-1);
        }

        /// <summary>
        /// Counts members with use true, including any with an empty def_name.
        /// </summary>
        public int get_nbr_of_task_objects()
        {
            int r = 0;
            for (int i = 0; i < members.Count; i++)
            {
                if (members[i].use == true)
                {
                    r++;
                }
            }
            return (r);
        }

        /// <summary>
        /// Each task may raise entries of phase_map from 0 to 1; see
        /// task_object.get_shift_phases_per_day.
        /// </summary>
        public void get_shift_phases_per_day(Dictionary<string, int> phase_map, singleA SA)
        {
            foreach (task_object item in members)
            {
                item.get_shift_phases_per_day(phase_map, SA);
            }
        }


        /// <summary>
        /// Matches def_name whether or not the task is in use. label is set only on a match;
        /// otherwise it is left as passed in.
        /// </summary>
        public string get_color_and_label(string name, ref string label)
        {
            foreach (task_object item in members)
            {
                if (item.def_name == name)
                {
                    label = item.label;
                    return (item.color);
                }
            }
            return ("");
        }

        /// <summary>
        /// An a_ix of -1 selects the main label and color, and a non-negative a_ix inside the
        /// alternates selects that slot. For a known task with a_ix past the slots, the method
        /// returns an empty string and leaves label unchanged.
        /// </summary>
        public string get_color_and_label(ShiftLevel SL, ref string label)
        {
            foreach (task_object item in members)
            {
                if (item.def_name == SL.shift)
                {
                    if (SL.a_ix == -1)
                    {
                        label = item.label;
                        return (item.color);
                    }
                    if (item.another_labels.Count > SL.a_ix)
                    {
                        label = item.another_labels[SL.a_ix];
                        return (item.another_colors[SL.a_ix]);
                    }
                    return ("");
                }
            }
            return ("");
        }

        /// <summary>
        /// Compares active task names before and after members is replaced. The set passed as the
        /// second argument holds names that are active after the change but were not before. Staff
        /// properties are updated first, then task aggregates, both after the replacement.
        /// </summary>
        public void set_members(singleA SingleA, List<task_object> mem)
        {
            SortedSet<string> non_active_task_set = new SortedSet<string>();
            SortedSet<string> active_task_set_before = get_active_task_set();
            members = mem;
            SortedSet<string> active_task_set_after = get_active_task_set();
            foreach (string s in active_task_set_after)
            {
                if (!active_task_set_before.Contains(s))
                {
                    non_active_task_set.Add(s);
                }
            }
            SingleA.get_staff_properties().update_tasks(active_task_set_after, non_active_task_set);
            SingleA.get_task_aggregates().update_tasks(SingleA);
        }

        public bool has_task(string t)
        {
            foreach (task_object item in members)
            {
                if (item.has_task(t) == true)
                {
                    return (true);
                }
            }
            return (false);
        }

        /// <summary>
        /// Returns the def_name of the first active task whose main label equals t, or an empty
        /// string.
        /// </summary>
        public string has_task_label(string t)
        {
            foreach (task_object item in members)
            {
                string r = item.has_task_label(t);
                if (r.Length >= 1)
                {
                    return (r);
                }
            }
            return ("");
        }

        /// <summary>
        /// Returns 0 for an empty list.
        /// </summary>
        public int get_max_another_labels_size()
        {
            int r = 0;
            foreach (task_object item in members)
            {
                if (item.get_another_labels_size() > r)
                {
                    r = item.get_another_labels_size();
                }
            }
            return (r);
        }

        /// <summary>
        /// Returns the member objects themselves, not copies.
        /// </summary>
        public List<task_object> get_active_task_objects()
        {
            List<task_object> r = new List<task_object>();
            foreach (task_object item in members)
            {
                if (item.use == false) { continue; }
                if (item.def_name == "") { continue; }
                r.Add(item);
            }
            return (r);
        }

        public void get_active_task_collections(StringCollection sc)
        {
            List<string> r = get_active_task_list();
            foreach (string item in r)
            {
                sc.Add(item);
            }
            return;
        }

        public List<string> get_active_task_list()
        {
            List<string> r = new List<string>();
            foreach (task_object item in members)
            {
                if (item.use == false) { continue; }
                if (item.def_name == "") { continue; }
                r.Add(item.def_name);
            }
            return (r);
        }

        /// <summary>
        /// Applies the same filter to a list the caller gives instead of members.
        /// </summary>
        public List<string> get_active_task_list(List<task_object> mem)
        {
            List<string> r = new List<string>();
            foreach (task_object item in mem)
            {
                if (item.use == false) { continue; }
                if (item.def_name == "") { continue; }
                r.Add(item.def_name);
            }
            return (r);
        }

        /// <summary>
        /// The set is sorted and de-duplicated, so repeated names collapse.
        /// </summary>
        public SortedSet<string> get_active_task_set()
        {
            List<string> l = this.get_active_task_list();
            SortedSet<string> r = new SortedSet<string>();
            foreach (string item in l)
            {
                r.Add(item);
            }
            return (r);
        }

        public SortedSet<string> get_active_task_set(List<task_object> mem)
        {
            List<string> l = this.get_active_task_list(mem);
            SortedSet<string> r = new SortedSet<string>();
            foreach (string item in l)
            {
                r.Add(item);
            }
            return (r);
        }

        /// <summary>
        /// Passing false skips NoTaskVar.
        /// </summary>
        public void make_label_tag_class(List<label_tag_class> list, bool include_no_task_var = true)
        {
            foreach (task_object item in members)
            {
                item.make_label_tag_class(list, include_no_task_var);
            }
        }

        /// <summary>
        /// Members are checked in order, and within a member the main label comes before its
        /// alternates. A main-label match carries the given level and a_ix -1. An alternate match
        /// always gets level 0 and its slot index. Inactive tasks are skipped, and null is returned
        /// when nothing matches.
        /// </summary>
        public ShiftLevel get_shift_level(string label, int level = 0)
        {
            foreach (task_object item in members)
            {
                if (item.use == false) { continue; }
                if (item.label == label)
                {
                    return (new ShiftLevel(item.def_name, level, -1));
                }
                int ix = 0;
                foreach (string another_label in item.another_labels)
                {
                    if (another_label == label)
                    {
                        return (new ShiftLevel(item.def_name, 0, ix));
                    }
                    ix++;
                }
            }
            return null;
        }

        public void clear_members()
        {
            members.Clear();
        }

        /// <summary>
        /// Returns the first active member named s, or null.
        /// </summary>
        public task_object get_task_object(string s)
        {
            foreach (task_object item in members)
            {
                if ((item.use) && (s == item.def_name)) { return item; }
            }
            return (null);
        }

        public void add_member(task_object to)
        {
            members.Add(to);
        }

        public void maintenance(singleA SingleA, ResourceManager rm)
        {
        }

        /// <summary>
        /// Appends three active tasks named from resource strings plus NoTaskVar, all
        /// auto-scheduled, without clearing existing members.
        /// </summary>
        public override void initialize(singleA SingleA, ResourceManager rm)
        {
            members.Add(new task_object(true, rm.GetString("task1"), "Violet", "T1", true));
            members.Add(new task_object(true, rm.GetString("task2"), "LightPink", "T2", true));
            members.Add(new task_object(true, rm.GetString("task3"), "LightBlue", "T3", true));
            members.Add(new task_object(true, "NoTaskVar", "LightBrown", "No", true));
        }

        public string get_task_color(string shift)
        {
            foreach (task_object item in members)
            {
                string r = item.get_task_color(shift);
                if (r != "")
                {
                    return (r);
                }
            }
            return ("");
        }

        /// <summary>
        /// Unknown or inactive names give false.
        /// </summary>
        public bool is_non_auto_schedule(string s)
        {
            foreach (task_object item in members)
            {
                if ((item.use) && (s == item.def_name))
                {
                    return (!item.auto_schedule);
                }
            }
            return (false);
        }

        /// <summary>
        /// Uses the same indexing as get_item, but an unknown name throws InvalidOperationException
        /// instead of returning -1.
        /// </summary>
        public int convert_to_task_idx(string s)
        {
            int r = 0;
            foreach (task_object item in members)
            {
                if (item.use)
                {
                    if (s == item.def_name)
                    {
                        return (r);
                    }
                    r++;
                }
            }
            throw new InvalidOperationException("convert_to_shift_idx");
        }

        /// <summary>
        /// Returns a one-element set holding s for an active task, or null.
        /// </summary>
        public SortedSet<string> get_property_task_list(string s)
        {
            foreach (task_object item in members)
            {
                if ((item.use) && (s == item.def_name))
                {
                    SortedSet<string> r = new SortedSet<string> { s };
                    return (r);
                }
            }
            return (null);
        }

        /// <summary>
        /// May return -1, the unset default, and throws when no active task is named s.
        /// </summary>
        public int get_work_hours(string s)
        {
            foreach (task_object item in members)
            {
                if ((item.use) && (s == item.def_name))
                {
                    return (item.work_hours);
                }
            }
            throw new InvalidOperationException("get_work_hours");
        }
    }

    [Serializable]
    public class task_object
    {
        private const int default_another_labels = 2;
        public bool use = true;
        public string name = "TaskDef";
        public string def_name = "";
        public bool auto_schedule = true;
        public string color = "";
        public string label = "";
        public string shift_ag_name = "";
        public List<string> another_labels = new List<string>();
        public List<string> another_colors = new List<string>();
        public int work_hours = -1;
        /// <summary>
        /// Inactive by default, with two alternate slots that are Gray and have empty labels.
        /// </summary>
        public task_object()
        {
            this.use = false;
            this.def_name = "";
            this.color = "Gray";
            this.label = "";
            for (int i = 0; i < 2; i++)
            {
                this.another_colors.Add("Gray");
                this.another_labels.Add("");
            }
        }

        public string get_task_color(string shift)
        {
            if (this.use == false)
            {
                return ("");
            }
            if (this.def_name != shift)
            {
                return ("");
            }
            return (this.color);
        }

        public bool has_task(string t)
        {
            if (this.use == false)
            {
                return (false);
            }
            if (this.def_name == t)
            {
                return (true);
            }
            return (false);
        }

        public string has_task_label(string t)
        {
            if (this.use == false)
            {
                return ("");
            }
            if (this.label == t)
            {
                return (this.def_name);
            }
            return ("");
        }

        /// <summary>
        /// Looks up shifts through singleA using this task's label, not its def_name. It only
        /// raises entries already in phase_map from 0 to 1; missing keys are not added, and higher
        /// values stay as they are.
        /// </summary>
        public void get_shift_phases_per_day(Dictionary<string, int> phase_map, singleA SA)
        {
            SortedSet<string> all_shifts = SA.get_property_shift_list(label);
            foreach (string key in all_shifts)
            {
                if (phase_map.ContainsKey(key))
                {
                    if (phase_map[key] == 0)
                    {
                        phase_map[key] = 1;
                    }
                }
            }
        }

        public task_object(bool use_, string def_name_, string color_, string label_, bool auto = true)
        {
            // A null or empty def_name forces use to false, and whitespace is stripped from
            // def_name and label.
            this.use = ((def_name_ == null) || (def_name_ == "")) ? false : use_;
            this.def_name = def_name_.RemoveWhitespace();
            this.color = color_;
            this.label = label_.RemoveWhitespace();
            for (int i = 0; i < 2; i++)
            {
                this.another_colors.Add("Gray");
                this.another_labels.Add("");
            }
            this.auto_schedule = auto;
        }

        /// <summary>
        /// With the given phases per day, the first phases-1 alternate labels must be non-empty;
        /// inactive tasks and NoTaskVar always pass. Example: 3 phases need slots 0 and 1 filled,
        /// and 1 phase needs none.
        /// </summary>
        public bool check_use_another_labels(int phases)
        {
            if (this.use == false)
            {
                return (true);
            }
            if (def_name == "NoTaskVar") // 例外
            {
                return (true);
            }
            if (another_labels.Count < phases - 1) // フェーズ数によって、必須の条件が変わり得る。
            {
                return (false);
            }
            for (int j = 0; j < another_labels.Count; j++)
            {
                if ((j < phases - 1) && (another_labels[j].Length == 0))
                {
                    return (false);
                }
            }
            return (true);
        }

        public int get_another_labels_size()
        {
            return (this.another_labels.Count);
        }

        /// <summary>
        /// Adds the main tag with index -1 first, then a tag for each non-empty alternate with its
        /// slot index. NoTaskVar is left out only when include_no_task_var is false.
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
            if (!include_no_task_var)
                if (this.def_name == "NoTaskVar")
                {
                    return;
                }

            label_tag_class tag = new label_tag_class(this.def_name, -1, this.label, this.color, false);
            list.Add(tag);
            for (int i = 0; i < another_labels.Count; i++)
            {
                if (another_labels[i] == "") { continue; }
                label_tag_class another_tag = new label_tag_class(this.def_name, i, this.another_labels[i], this.another_colors[i], false);
                list.Add(another_tag);
            }
        }
    }
}
