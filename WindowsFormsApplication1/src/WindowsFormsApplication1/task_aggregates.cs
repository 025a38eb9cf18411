/*
 * Holds the list of task_aggregate_class groups and answers lookups by group name (def_name). Each
 * lookup returns data from the first group with that name, such as its sorted set built from
 * SingleA.TO or its member list, and returns an empty set, null or false when no group matches.
 * update_tasks and update_phases pass one shared StringCollection to every group in list order:
 * update_tasks seeds it with the active task names from SingleA, while update_phases starts it
 * empty. initialize seeds five OR groups from resource strings and then pads the list with blank,
 * unused groups up to ten entries.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using ExtensionMethods;
using System.Resources;
using System.Collections.Specialized;

namespace WindowsFormsApplication1
{
    [Serializable]
    public class task_aggregates : BaseClass
    {
        public string name = "TaskAggregates";
        /// <summary>
        /// The list is ordered, and name lookups stop at the first match, so a later group with a
        /// duplicate name is shadowed by an earlier one.
        /// </summary>
        public List<task_aggregate_class> members = new List<task_aggregate_class>();

        public task_aggregates()
        {
        }

        /// <summary>
        /// DeepClone returns an independent copy, whereas set_members stores the given list by
        /// reference.
        /// </summary>
        public List<task_aggregate_class> get_members_deep_copy()
        {
            return this.members.DeepClone();
        }

        /// <summary>
        /// Delegates to the first group named s, passing SingleA.TO; when no group matches, a new
        /// empty set is returned.
        /// </summary>
        public SortedSet<int> get_soreted_set(singleA SingleA, string s)
        {
            foreach (task_aggregate_class tac in members)
            {
                if(tac.def_name == s)
                {
                    return tac.get_sorted_set(SingleA.TO);
                }
            }
            return new SortedSet<int>();
        }

        public bool is_task_aggregate_member(string s)
        {
            foreach (task_aggregate_class tac in members)
            {
                if (tac.def_name == s)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the matching group's own member list rather than a copy, and null when no group
        /// matches, unlike the empty set from get_soreted_set.
        /// </summary>
        public List<string> get_task_aggregate_shifts(singleA SingleA, string s)
        {
            foreach (task_aggregate_class tac in members)
            {
                if (tac.def_name == s)
                {
                    return tac.members;
                }
            }
            return null;
        }

        /// <summary>
        /// Keeps scanning after a name match whose operator is not NOT, so the result is true if
        /// any group with that name uses NOT.
        /// </summary>
        public bool is_task_aggregate_member_op_not(string s)
        {
            foreach (task_aggregate_class tac in members)
            {
                if (tac.def_name == s)
                {
                    if(tac.Operator == "NOT")
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public void update_tasks(singleA SingleA)
        {
            // Starts from the active task names; each group then receives the same collection in
            // list order and sees whatever earlier groups have put into it.
            StringCollection sc = new StringCollection();
            SingleA.get_task_objects().get_active_task_collections(sc);
            foreach (var member in members)
            {
                member.update_tasks(sc);
            }
        }

        public void set_members(List<task_aggregate_class> mem)
        {
            this.members = mem;
        }

        public void update_phases(singleA SingleA)
        {
            // Unlike update_tasks, the collection starts empty here and is not seeded from
            // SingleA.
            StringCollection sc = new StringCollection();
            foreach (var member in members)
            {
                member.update_phases(sc);
            }
        }


        public void make_label_tag_class(List<label_tag_class> list)
        {
            foreach (task_aggregate_class member in members)
            {
                member.make_label_tag_class(list);
            }
        }

        /// <summary>
        /// Returns the largest member count among the groups, or 0 when the list is empty.
        /// </summary>
        public int get_members_max()
        {
            int ret = 0;
            foreach (task_aggregate_class tag in members)
            {
                if (ret < tag.members.Count)
                {
                    ret = tag.members.Count;
                }
            }
            return ret;
        }

        /// <summary>
        /// Appends an enabled NOT group whose name and label are both ashift; no existing group is
        /// checked first, so an earlier group with the same name shadows it in lookups.
        /// </summary>
        public void add_notmember(string ashift, List<string> slist)
        {
            task_aggregate_class ta = new task_aggregate_class("NOT", slist, ashift, "Gray", true, ashift);
            members.Add(ta);
        }
        public override void initialize(singleA SingleA, ResourceManager rm)
        {
            // This local list shadows the field, which is why the field is reached as
            // this.members.
            List<string> members = new List<string>();
            members.Add(rm.GetString("beginningofnightshift"));
            members.Add(rm.GetString("afternightshift"));
            this.members.Add(new task_aggregate_class("OR", members, rm.GetString("nightshifts"), "Gray", false, rm.GetString("nightshiftslabel")));
            List<string> members2 = new List<string>();
            members2.Add(rm.GetString("seminightshift"));
            members2.Add(rm.GetString("latenightshift"));
            this.members.Add(new task_aggregate_class("OR", members2, rm.GetString("nightshifts2"), "Gray", false, rm.GetString("nightshiftslabel2")));
            List<string> members3 = new List<string>();
            members3.Add(rm.GetString("earlyshift"));
            members3.Add(rm.GetString("lateshift"));
            this.members.Add(new task_aggregate_class("OR", members3, rm.GetString("earlylate"), "Gray", false, rm.GetString("earlylatelabel")));
            List<string> members4 = new List<string>();
            members4.Add(rm.GetString("legalholiday"));
            this.members.Add(new task_aggregate_class("OR", members4, rm.GetString("offs"), "Gray", false, rm.GetString("offslabel")));
            List<string> members5 = new List<string>();
            members5.Add(rm.GetString("dayshift"));
            this.members.Add(new task_aggregate_class("OR", members5, rm.GetString("dayshifts"), "Gray", false, rm.GetString("dayshiftslabel")));

            // Pads the list with blank, unused OR groups up to ten entries; starting from an empty
            // list, the five seeded groups are followed by five blanks, and nothing is added once
            // ten or more groups exist.
            for (int i = this.members.Count; i < 10; i++)
            {
                this.members.Add(new task_aggregate_class("OR", new List<string>(), "", "Gray", false, ""));
            }
        }

#region
        /// <summary>
        /// Every group adds its active phases to the same collection, in list order.
        /// </summary>
        public void get_active_phase_collections(StringCollection sc)
        {
            foreach (var member in members)
            {
                member.get_active_phase_collections(sc);
            }
        }
#endregion

        /// <summary>
        /// Returns the first non-null result given by any group, or null when every group returns
        /// null.
        /// </summary>
        public SortedSet<string> get_property_task_list(singleA SingleA, string s)
        {
            foreach (task_aggregate_class tac in members)
            {
                SortedSet<string> ss = tac.get_property_task_list(SingleA, s);
                if (ss != null)
                {
                    return ss;
                }
            }
            return null;
        }

    }
}
