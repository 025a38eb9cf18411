/*
 * Holds the list of shift aggregates, each with a name, a label and an operator, and answers
 * lookups over it by name, by label or by matching member set. The name lookups in this class
 * ignore the use flag, while the label lookups and get_label consider only enabled aggregates.
 * add_if_not_exist and add_if_not_exist_nand reuse an aggregate with the same member set or append
 * a generated one, and return its name for the caller to reference. update_shifts prunes every
 * aggregate against the active shift names, and draw_xml wraps each aggregate's output in a
 * ShiftGroups element.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Linq;
using Syncfusion.Drawing;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms;
using System.Windows.Forms;
using System.Text;
using System.Linq.Expressions;


namespace WindowsFormsApplication1
{
    [Serializable]
    public class shift_aggregates : BaseClass
    {

        public string name = "ShiftAggregates";////////////// 保存処理の基準クラス
        public List<shift_aggregate_class> members = new List<shift_aggregate_class>();

        public List<shift_aggregate_class> get_members_deep_copy() {
            return members.DeepClone<List<shift_aggregate_class>>(); 
        }

        public bool is_shift_aggregate_member(string s)
        {
            foreach (shift_aggregate_class shift_aggregate in members)
            {
                if (shift_aggregate.def_name == s) return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the aggregate's own members list, so changes the caller makes alter the
        /// aggregate; returns null when no aggregate has that name.
        /// </summary>
        public List<string> get_shift_aggregate_shifts(singleA SingleA, string s)
        {
            foreach (shift_aggregate_class shift_aggregate in members)
            {
                if (shift_aggregate.def_name == s)
                {
                    return shift_aggregate.members;
                }
            }
            return null;
        }

        /// <summary>
        /// True only for an aggregate with this name whose operator is exactly "NOT", whether
        /// enabled or not.
        /// </summary>
        public bool is_shift_aggregate_member_op_not(string s)
        {
            foreach (shift_aggregate_class shift_aggregate in members)
            {
                if (shift_aggregate.def_name == s && shift_aggregate.Operator == "NOT")
                {
                    return true;
                }
            }
            return false;
        }

        public void set_members(List<shift_aggregate_class> mem)
        {
            members = mem;
        }

        /// <summary>
        /// Maps a shift level to its display label through the shift name; get_shift_fm_label and
        /// get_shift_level go the other way.
        /// </summary>
        public string get_label(ShiftLevel SL)
        {
            foreach (shift_aggregate_class shift_aggregate in members)
            {
                if (shift_aggregate.use && shift_aggregate.def_name == SL.shift)
                {
                    return shift_aggregate.label;
                }
            }
            return "";
        }

        public void update_shifts(singleA SingleA)
        {
            System.Collections.Specialized.StringCollection sc = new  System.Collections.Specialized.StringCollection();
            // The shift objects supply the active shift names, and every aggregate prunes against
            // that same collection.
            SingleA.get_shift_objects().get_active_shift_collections(sc);
            foreach (shift_aggregate_class tmp in members)
            {
                tmp.update_shifts(sc);
            }
        }

        public void make_label_tag_class(List<label_tag_class> list)
        {
            foreach (shift_aggregate_class shift_aggregate in members)
            {
                shift_aggregate.make_label_tag_class(list);
            }
        }

        /// <summary>
        /// The new ShiftLevel carries the aggregate's name, the given level and -1 as its third
        /// argument; the result is null when no enabled aggregate has the label.
        /// </summary>
        public ShiftLevel get_shift_level(string label, int level = 0)
        {
            foreach (shift_aggregate_class shift_aggregate in members)
            {
                if (shift_aggregate.use && shift_aggregate.label == label)
                {
                    return new ShiftLevel(shift_aggregate.def_name, level, -1);
                }
            }
            return null;
        }

        public int get_members_max()
        {
            int max = 0;
            foreach (shift_aggregate_class member in members)
            {
                if (max < member.members.Count)
                {
                    max = member.members.Count;
                }
            }
            return max;
        }

        /// <summary>
        /// Adds an enabled NOT aggregate whose name and label are both ashift, with slist as its
        /// members list.
        /// </summary>
        public void add_notmember(string ashift, List<string> slist)
        {
            members.Add(new shift_aggregate_class("NOT", slist, ashift, "Gray", true, ashift));
        }

        /// <summary>
        /// An existing aggregate is reused when has_sorted_or_members accepts lits. Otherwise the
        /// new name comes from the current count (ten entries give "SA_10"), and the new OR
        /// aggregate is enabled with that name as its label.
        /// </summary>
        public string add_if_not_exist(SortedSet<string> lits)
        {
            foreach (shift_aggregate_class gp in members)
            {
                if (gp.has_sorted_or_members(lits)) return gp.def_name;
            }
            string temp_gpname = "SA_" + members.Count.ToString();
            List<string> lis = new List<string>();
            foreach (string s in lits)
            {
                lis.Add(s);
            }
            members.Add(new shift_aggregate_class("OR", lis, temp_gpname, "Gray", true, temp_gpname));
            return temp_gpname;
        }

        /// <summary>
        /// Works like add_if_not_exist, but matches through has_sorted_nand_members and creates a
        /// NOT aggregate.
        /// </summary>
        public string add_if_not_exist_nand(SortedSet<string> lits)
        {
            foreach (shift_aggregate_class gp in members)
            {
                if (gp.has_sorted_nand_members(lits)) return gp.def_name;
            }
            string temp_gpname = "SA_" + members.Count.ToString();
            List<string> lis = new List<string>();
            foreach (string s in lits)
            {
                lis.Add(s);
            }
            members.Add(new shift_aggregate_class("NOT", lis, temp_gpname, "Gray", true, temp_gpname));
            return temp_gpname;
        }


        /// <summary>
        /// Adds five disabled OR aggregates built from resource strings, then pads with disabled
        /// blank aggregates; from an empty list the loop runs for counts 5 to 9, giving ten in
        /// total.
        /// </summary>
        public override void initialize(singleA SingleA, System.Resources.ResourceManager rm)
        {
            List<string> night_aggr = new List<string>();
            night_aggr.Add(rm.GetString("beginningofnightshift"));
            night_aggr.Add(rm.GetString("afternightshift"));
            members.Add(new shift_aggregate_class("OR", night_aggr, rm.GetString("nightshifts"), "Gray", false, rm.GetString("nightshiftslabel")));

            List<string> night_aggr2 = new List<string>();
            night_aggr2.Add(rm.GetString("seminightshift"));
            night_aggr2.Add(rm.GetString("latenightshift"));
            members.Add(new shift_aggregate_class("OR", night_aggr2, rm.GetString("nightshifts2"), "Gray", false, rm.GetString("nightshiftslabel2")));

            List<string> early_late = new List<string>();
            early_late.Add(rm.GetString("earlyshift"));
            early_late.Add(rm.GetString("lateshift"));
            members.Add(new shift_aggregate_class("OR", early_late, rm.GetString("earlylate"), "Gray", false, rm.GetString("earlylatelabel")));

            List<string> offs = new List<string>();
            offs.Add(rm.GetString("legalholiday"));
            members.Add(new shift_aggregate_class("OR", offs, rm.GetString("offs"), "Gray", false, rm.GetString("offslabel")));

            List<string> day_aggr = new List<string>();
            day_aggr.Add(rm.GetString("dayshift"));
            members.Add(new shift_aggregate_class("OR", day_aggr, rm.GetString("dayshifts"), "Gray", false, rm.GetString("dayshiftslabel")));

            for (int i = members.Count; i <= 9; i++)
            {
                List<string> members_ = new List<string>();
                members.Add(new shift_aggregate_class("OR", members_, "", "Gray", false, ""));
            }
        }

        public void get_active_shift_collections(System.Collections.Specialized.StringCollection sc)
        {
            foreach (shift_aggregate_class gp in members)
            {
                gp.get_active_shift_collections(sc);
            }
        }

        /// <summary>
        /// Returns the name of the first enabled aggregate with this label, or an empty string.
        /// </summary>
        public string get_shift_fm_label(string label)
        {
            foreach (shift_aggregate_class aggr in members)
            {
                if (aggr.use == true && aggr.label == label)
                {
                    return aggr.def_name;
                }
            }
            return "";
        }

        public string draw_xml(singleA SingleA)
        {
            string tmp = "<ShiftGroups>\r\n";
            foreach (shift_aggregate_class gp in members)
            {
                tmp += gp.draw_xml(SingleA);
            }
            tmp += "</ShiftGroups>\r\n";
            return tmp;
        }

        /// <summary>
        /// Returns the first non-null answer from the aggregates, or null when none answers.
        /// </summary>
        public SortedSet<string> get_property_shift_list(singleA SingleA, string s)
        {
            foreach (shift_aggregate_class gp in members)
            {
                SortedSet<string> tmp = gp.get_property_shift_list(SingleA, s);
                if (tmp != null)
                {
                    return tmp;
                }
            }
            return null;
        }


    }

}
