/*
 * Defines a named aggregate of group-property values joined by an OR, AND or NOT operator, which
 * can be written out as an XML SkillGroup block or evaluated into a set of staff names. When a
 * list of these is pruned in order by update_property, each aggregate drops member names missing
 * from a shared StringCollection and then adds its own name, so later aggregates may refer to
 * earlier ones. get_property_persons_list answers only for the aggregate whose def_name equals the
 * requested name and returns null otherwise, which lets a caller try each aggregate in turn.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Linq;
using Syncfusion.Drawing;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Linq.Expressions;
using ExtensionMethods;

namespace WindowsFormsApplication1
{
    [Serializable]
    public class group_aggregate
    {
        /// <summary>
        /// Expected values are "OR", "AND" and "NOT"; get_property_persons_list returns an empty
        /// set for any other text, and draw_xml accepts only "OR" or an empty string.
        /// </summary>
        public string Operator;
        public bool use = true;
        public string name = "GroupAggregateDef";///////////////////////////保存処理の基準クラス
        public string def_name = "";
        public List<string> members = new List<string>();

        /// <summary>
        /// Starts disabled with OR and seven blank member slots; draw_xml, update_property and
        /// get_property_persons_list all skip blank entries.
        /// </summary>
        public group_aggregate()//constructor_empty
        {
            use = false;
            Operator = "OR";
            for (int i = 0; i != 7; i++) { members.Add(""); }
        }

        public string draw_xml()
        {
            if (use == false)
            {
                return "";
            }
            // Only an OR grouping can be written out; the user sees the message before the
            // FormatException propagates to the caller.
            if (!(Operator == "" || Operator == "OR"))
            {
                string mes = "Group Operator must be OR for xml conversion.";
                MessageBox.Show(mes);
                throw new FormatException(mes);
            }
            string tmp = "";
            tmp += "<SkillGroup ID=\"";
            tmp += def_name;
            tmp += "\">\r\n";
            foreach (string group_name in members)
            {
                if (group_name == "") continue;
                tmp += "<Skill>";
                // Member names go through SecurityElement.Escape, so characters such as < and &
                // become XML entities.
                tmp += System.Security.SecurityElement.Escape(group_name);
                tmp += "</Skill>\r\n";
            }
            tmp += " </SkillGroup >\r\n";

            return tmp;
        }

        /// <summary>
        /// Whitespace is stripped from the name and the operator, and an aggregate whose name ends
        /// up empty is forced off whatever use_ says. array_ is kept by reference, so later changes
        /// made through either side are shared.
        /// </summary>
        public group_aggregate(string operator_, List<string> array_, string name_, bool use_)//constructor_existing
        {
            use = use_;
            def_name = MyExtensions.RemoveWhitespace(name_);
            Operator = MyExtensions.RemoveWhitespace(operator_);
            members = array_;
            if (def_name == "")
            {
                use = false;
            }
        }



        public void update_property(System.Collections.Specialized.StringCollection  sc)
        {
            // Walks backwards so that removing an entry does not shift entries not yet visited;
            // List.Remove drops the first equal entry, which for duplicates still has the same
            // name.
            for (int i = members.Count - 1; i >= 0; i--)
            {
                string group_name = members[i];
                if (group_name == "") continue;
                if (!sc.Contains(group_name))
                {
                    members.Remove(group_name);
                }
            }
            // Publishing this name after pruning lets aggregates later in the list keep it as a
            // member, while earlier ones were already pruned without it.
            if (use && def_name != "")
            {
                sc.Add(def_name);
            }
        }
        public void get_active_group_collections(System.Collections.Specialized.StringCollection sc)
        {
            if (use)
            {
                sc.Add(def_name);
            }
        }

        public void get_active_group_members_collections(System.Collections.Specialized.StringCollection sc)
        {
            if (use)
            {
                sc.Add(def_name);
            }
        }



        /// <summary>
        /// Returns null unless this aggregate is enabled, named and named S. Example for AND with
        /// members A = {x, y} and B = {y, z}: the first non-blank member seeds ret by union to {x,
        /// y}, and the next one intersects it to {y}.
        /// </summary>
        public SortedSet<string> get_property_persons_list(singleA SingleA, string S)
        {
            if (use == false) return null;
            if (def_name == "") return null;
            if (def_name != S) return null;
            SortedSet<string> ret = new SortedSet<string>();

            if (Operator == "OR")
            {
                foreach (string s in members)
                {
                    if (s == "") continue;
                    SortedSet<string> tmp = SingleA.get_property_persons_list(s);//nullかも
                    if (tmp != null)
                    {
                        ret.UnionWith(tmp);
                    }
                }
                return ret;
            }
            else if (Operator == "AND")
            {
                // first turns true once the first non-blank member has seeded the result; a null
                // set for any member makes the whole AND result empty.
                bool first = false;
                foreach (string s in members)
                {
                    if (s == "") continue;
                    if (first)
                    {
                        SortedSet<string> tmp = SingleA.get_property_persons_list(s);//nullかも
                        if (tmp == null)
                        {
                            return (new SortedSet<string>());
                        }
                        ret.IntersectWith(tmp);
                    }
                    else
                    {
                        SortedSet<string> tmp = SingleA.get_property_persons_list(s);//nullかも
                        if (tmp == null)
                        {
                            return (new SortedSet<string>());
                        }
                        ret.UnionWith(tmp);
                        first = true;
                    }
                }
                return ret;
            }
            else if (Operator == "NOT")
            {
                SortedSet<string> tmp_or = new SortedSet<string>();
                foreach (string s in members)
                {
                    if (s == "") continue;
                    SortedSet<string> tmp = SingleA.get_property_persons_list(s);//nullかも
                    if (tmp != null)
                    {
                        tmp_or.UnionWith(tmp);
                    }
                }
                // The NOT result is the set returned for an empty name, minus the union of the
                // members' sets.
                SortedSet<string> all = SingleA.get_property_persons_list("");
                all.ExceptWith(tmp_or);
                return all;
            }
            else
            {
                // An unknown operator yields an empty set rather than null, so a caller looking
                // for the first non-null answer stops here.
                return (new SortedSet<string>());
            }
        }

    }
}
