/*
 * Holds the list of group aggregates and passes each operation on to them. XML output wraps their
 * SkillGroup blocks, update_property prunes them against the active group-property member names,
 * and person lookups return the first aggregate that answers.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Linq;
using Syncfusion.Drawing;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms;
using System.Windows.Forms;
using System.Linq.Expressions;

namespace WindowsFormsApplication1
{
    [Serializable]
    public class group_aggregates : BaseClass
    {
        public string name = "GroupAggregates";////////////// 保存処理の基準クラス
        public List<group_aggregate> members = new List<group_aggregate>();

        public List<group_aggregate> get_members_deep_copy() {
            return members.DeepClone<List<group_aggregate>>();
        }


        /// <summary>
        /// Pads the list to ten entries with disabled aggregates: from 0 entries it adds ten, from
        /// 12 it adds none.
        /// </summary>
        public override void initialize(singleA SingleA, System.Resources.ResourceManager rm)
        {
            for (int i = members.Count; i <= 9; i++)
            {
                members.Add(new group_aggregate());
            }
        }

        /// <summary>
        /// Matches def_name only, so disabled aggregates count as well.
        /// </summary>
        public bool is_group_aggregate_member(string T)
        {
            foreach (group_aggregate ele in members)
            {
                if (ele.def_name == T) return true;
            }
            return false;
        }

        public string draw_xml()
        {
            string tmp = "";
            // An empty list produces no SkillGroups wrapper at all; disabled aggregates inside a
            // non-empty list contribute empty strings.
            if (members.Count == 0) return tmp;
            tmp += "<SkillGroups>\r\n";
            foreach (group_aggregate ga in members)
            {
                tmp += ga.draw_xml();
            }
            tmp += "</SkillGroups>\r\n";
            return tmp;
        }

        public void update_property(singleA SingleA)
        {
            // The collection starts with the active members of the group properties, and each
            // aggregate appends its own name after pruning. Processing in list order therefore
            // decides which aggregate names survive as members.
            System.Collections.Specialized.StringCollection sc = new  System.Collections.Specialized.StringCollection();
            SingleA.get_group_properties().get_active_group_members_collections(sc);
            foreach (group_aggregate gp in members)
            {
                gp.update_property(sc);
            }
        }

        public void get_active_group_collections(System.Collections.Specialized.StringCollection sc)
        {
            foreach (group_aggregate gp in members)
            {
                gp.get_active_group_collections(sc);
            }
        }

        public void get_active_group_members_collections(System.Collections.Specialized.StringCollection sc)
        {
            // Collects the same names as get_active_group_collections: the def_name of each
            // enabled aggregate.
            foreach (group_aggregate gp in members)
            {
                gp.get_active_group_collections(sc);
            }
        }

        public SortedSet<string> get_property_persons_list(singleA SingleA, string S)
        {
            foreach (group_aggregate gp in members)
            {
                SortedSet<string> tmp = gp.get_property_persons_list(SingleA, S);
                if (tmp != null)
                {
                    return tmp;
                }
            }
            return null;
        }

        /// <summary>
        /// Blank slots are counted too, so a default aggregate with seven empty entries gives
        /// seven.
        /// </summary>
        public int get_max_elements()
        {
            int tmp = 0;
            foreach (group_aggregate gp in members)
            {
                //打ち出しを決めするため。これが４なら４つ列を出す
                if (tmp < gp.members.Count)
                {
                    tmp = gp.members.Count;
                }
            }
            return tmp;
        }
    }
}
