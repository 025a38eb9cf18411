/*
 * Manages the list of group properties, each a named set of allowed values, and keeps the rest of
 * the model in step when that list changes. set_members, replace and add rebuild the day lists
 * through gen_day_aggregate. set_members goes further: it first prunes staff property values
 * against the active properties, then prunes group aggregates against the active member names. The
 * other methods are lookups over the list, several of which consider only enabled, named
 * properties. Person lookups return the answer from the first property that recognises the value.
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
    public class group_properties : BaseClass
    {
        public string name = "GroupProperties";////////////// 保存処理の基準クラス
        public List<group_property> members = new List<group_property>(); //変更できる。

        /// <summary>
        /// Each property pushes its non-blank members to the day lists only when it is enabled and
        /// named.
        /// </summary>
        public void gen_day_aggregate(singleA SingleA, System.Resources.ResourceManager rm)
        {
            foreach (group_property gp in members)
            {
                gp.gen_day_aggregates(SingleA, rm);
            }
        }


        /// <summary>
        /// The order matters: staff values are checked against the new properties before aggregates
        /// are pruned, and the aggregates read the active members of the list just assigned.
        /// </summary>
        public void set_members(singleA SingleA, System.Resources.ResourceManager rm, List<group_property> m)
        {///////////////////   資格の更新
            members = m;
            gen_day_aggregate(SingleA, rm);
            SingleA.get_staff_properties().update_property(get_active_primitive_properties());
            SingleA.get_group_aggregates().update_property(SingleA);
        }

        /// <summary>
        /// Each key of Dic names a property. An unknown name becomes a new enabled property holding
        /// Dic's values in sorted order, while a known one has its members overwritten. With clear
        /// set, the list is emptied first, so every key becomes a new property.
        /// </summary>
        public void replace(Dictionary<string, SortedSet<string>> Dic, singleA SingleA, System.Resources.ResourceManager rm, bool clear = false)
        { //replace the properties
            if (clear)
            {
                members.Clear();
            }

            foreach (string name in Dic.Keys)
            {
                group_property gp = has_key(name);
                if (gp == null)
                {
                    List<string> lis = new List<string>();
                    foreach (string s in Dic[name])
                    {
                        lis.Add(s);
                    }
                    members.Add(new group_property(lis, name, true));
                }
                else
                {
                    gp.replace(Dic);
                }
            }
            gen_day_aggregate(SingleA, rm);
        }

        /// <summary>
        /// Matches names the same way as replace, but a known property keeps its members and only
        /// gains values it lacks; for example {A, B} plus {B, C} gives {A, B, C}.
        /// </summary>
        public void add(Dictionary<string, SortedSet<string>> Dic, singleA SingleA, System.Resources.ResourceManager rm, bool clear = false)
        {
            if (clear) { 
                members.Clear();
            }

            foreach (string name in Dic.Keys)
            {
                group_property gp = has_key(name);
                if (gp == null)
                {
                    List<string> lis = new List<string>();
                    foreach (string s in Dic[name])
                    {
                            lis.Add(s);
                    }
                    members.Add(new group_property(lis, name, true));
                }
                else
                {
                    gp.add(Dic);
                }
            }
            gen_day_aggregate(SingleA,  rm);
        }

        /// <summary>
        /// Adds an enabled all-members property whose single value is the resource "all", then pads
        /// the list to ten entries; from an empty list that is one property plus nine blank ones.
        /// This is the same key and value that staff_property's name-and-resource constructor puts
        /// into properties.
        /// </summary>
        public override void initialize(singleA SingleA, System.Resources.ResourceManager rm)
        {
            List<string> members_ = new List<string>();
            members_.Add(rm.GetString("all"));
            members.Add(new group_property(members_, rm.GetString("allmember"), true));
            for (int i = members.Count; i <= 9; i++)
            {
                members.Add(new group_property());
            }
        }

        /// <summary>
        /// Matches def_name whether or not the property is enabled; null means no property has that
        /// name.
        /// </summary>
        private group_property has_key(string t)
        {
            foreach (group_property gp in members)
            {
                if (gp.def_name == t)
                {
                    return gp;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the name of the first property listing t, enabled or not, or an empty string
        /// when none does.
        /// </summary>
        public string get_group_name_fm_element_name(string t)
        {
            foreach (group_property gp in members)
            {
                if (gp.has_member(t))
                {
                    return gp.def_name;
                }
            }
            return "";
        }

        public List<string> get_group_names_fm_element_name(string t)
        {
            List<string> ret = new List<string>();
            foreach (group_property gp in members)
            {
                if (gp.has_member(t))
                {
                    ret.Add(gp.def_name);
                }
            }
            return ret;
        }

        public string draw_xml()
        {
            string tmp = "<Skills>\r\n";
            foreach (group_property gp in members)
            {
                tmp += gp.draw_xml();
            }
            tmp += "</Skills>\r\n";
            return tmp;
        }

        public int get_max_elements()
        {
            int tmp = 0;
            foreach (group_property gp in members)
            {
                //打ち出しを決めするため。これが４なら４つ列を出す
                if (tmp < gp.members.Count)
                {
                    tmp = gp.members.Count;
                }
            }
            return tmp;
        }

        /// <summary>
        /// set_members hands exactly this list to the staff properties' update_property.
        /// </summary>
        public List<group_property> get_active_primitive_properties()
        {
            List<group_property> ret = new List<group_property>();
            foreach (group_property elem in members)
            {
                if (elem.use && elem.def_name != "")
                {
                    ret.Add(elem);
                }
            }
            return ret;
        }

        /// <summary>
        /// Calls is_positive_integer_group without replace, so members are tested but left
        /// unchanged.
        /// </summary>
        public void get_positive_integer_group_collections(System.Collections.Specialized.StringCollection sc)
        {
            foreach (group_property gp in members)
            {
                if (gp.is_positive_integer_group())
                {
                    sc.Add(gp.def_name);
                }
            }
        }
        /// <summary>
        /// Rebuilds the collection on every call, so the cost grows with the number of properties
        /// and members.
        /// </summary>
        public bool is_positive_integer_group_type(string s)
        {
            System.Collections.Specialized.StringCollection tmp = new System.Collections.Specialized.StringCollection();
            get_positive_integer_group_collections(tmp);
            if (tmp.Contains(s))
            {
                return true;
            }
            return false;
        }
        public void get_active_group_collections(System.Collections.Specialized.StringCollection sc)
        {
            foreach (group_property gp in members)
            {
                gp.get_active_group_collections(sc);
            }
        }

        /// <summary>
        /// The SortedSet sorts and removes duplicates, so a value shared by two properties appears
        /// once.
        /// </summary>
        public SortedSet<string> get_active_members_collection_set()
        {
            SortedSet<string> tmp = new SortedSet<string>();
            System.Collections.Specialized.StringCollection sc = new System.Collections.Specialized.StringCollection();
            get_active_group_members_collections(sc);
            foreach (string s in sc)
            {
                tmp.Add(s);
            }
            return tmp;
        }

        public bool has_member(string s)
        {
            foreach (group_property gp in members)
            {
                if (gp.use && gp.def_name != "" && gp.has_member(s)) return true;
            }
            return false;
        }
        public void get_active_group_members_collections(System.Collections.Specialized.StringCollection sc)
        {
            foreach (group_property gp in members)
            {
                gp.get_active_group_members_collections(sc);
            }
        }

        /// <summary>
        /// When no enabled property has that name, the result is empty, or holds just an empty
        /// string when add_empty is set.
        /// </summary>
        public System.Collections.Specialized.StringCollection get_members_collections(string defname, bool add_empty)
        {
            foreach (group_property gp in members)
            {
                if (gp.use && gp.def_name == defname)
                {
                    return gp.get_members_collections(add_empty);
                }
            }
            System.Collections.Specialized.StringCollection tmp = new System.Collections.Specialized.StringCollection();
            if (add_empty)
            {
                tmp.Add("");
            }
            return tmp;
        }

        /// <summary>
        /// A property returns null unless it is enabled, named and lists s, so the first property
        /// that lists s decides the answer; the result is null when none does.
        /// </summary>
        public SortedSet<string> get_property_persons_list(singleA SingleA, string s)
        {
            foreach (group_property gp in members)
            {
                SortedSet<string> tmp =  gp.get_property_persons_list(SingleA, s);
                if (tmp != null)
                {
                    return tmp;
                }
            }
            return null;
        }
    }
}
