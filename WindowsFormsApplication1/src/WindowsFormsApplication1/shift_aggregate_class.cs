/*
 * Defines a named shift group: a list of shift codes combined by an operator ("OR" or "NOT"),
 * together with a colour and a display label. A group takes part only when use is set and def_name
 * is non-empty; every query method checks this first and returns false, null or an empty string
 * otherwise. An OR group stands for its listed shifts, while a NOT group stands for all shifts
 * that SingleA reports except the listed ones, and get_property_shift_list and draw_xml work this
 * out against that full list. update_shifts drops members that are missing from a shared
 * collection and then adds the group's own name to it.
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
    public class shift_aggregate_class
    {
        public bool use;
        public string name = "ShiftAggregateDef";
        public string def_name;
        public string color;
        /// <summary>
        /// Operator is compared only with "OR" and "NOT"; any other value fails both has_sorted_
        /// checks and is treated like OR by get_property_shift_list and draw_xml.
        /// </summary>
        public string Operator;
        public List<string> members;
        public string label;

        /// <summary>
        /// By default a group is unused, unnamed, grey and OR, with an empty member list.
        /// </summary>
        public shift_aggregate_class()
        {
            use = false;
            name = "ShiftAggregateDef";
            def_name = "";
            color = "Grey";
            Operator = "OR";
            members = new List<string>();
            label = "";
        }

        public shift_aggregate_class(string operator_, List<string> array_, string name_, string color_, bool use_, string label_)
        {
            // A null or empty name forces use to false, whatever use_ says.
            this.use = name_ == null || name_ == "" ? false : use_;
            name = "ShiftAggregateDef";
            // The name, operator and label pass through RemoveWhitespace; the colour is stored as
            // given, and the member list is stored by reference.
            def_name = name_.RemoveWhitespace();
            this.color = color_;
            this.Operator = operator_.RemoveWhitespace();
            this.members = array_;
            this.label = label_.RemoveWhitespace();
        }

        public void update_shifts(StringCollection sc)
        {
            // Iterates from the end so that removals do not disturb indices that have not yet been
            // visited.
            for (int i = members.Count - 1; i >= 0; i--)
            {
                string s = members[i];
                // Empty entries are kept without being checked against the collection.
                if (s == "")
                {
                    continue;
                }
                if (sc.Contains(s) == false)
                {
                    members.Remove(s);
                }
            }
            // The group's own name is added only after pruning, so it is not available while this
            // group's own members are being checked.
            if (use == true)
            {
                if (def_name != "")
                {
                    sc.Add(def_name);
                }
            }
        }

        /// <summary>
        /// Registers the name of a used, named group without pruning anything.
        /// </summary>
        public void get_active_shift_collections(StringCollection sc)
        {
            if (use == true)
            {
                if (def_name != "")
                {
                    sc.Add(def_name);
                }
            }
        }


        /// <summary>
        /// A label tag is added only for a used group that has both a name and a label.
        /// </summary>
        public void make_label_tag_class(List<label_tag_class> list)
        {
            if (use == false)
            {
                return;
            }
            if (this.def_name == "")
            {
                return;
            }
            if (this.label == "")
            {
                return;
            }
            label_tag_class ltc = new label_tag_class(def_name, -1, label, this.color, true);
            list.Add(ltc);
        }

        /// <summary>
        /// Returns true only for a used, named OR group whose members, taken as a set, equal the
        /// given set; order and duplicates are ignored, so members [A, B, A] match {A, B}.
        /// </summary>
        public bool has_sorted_or_members(SortedSet<string> list)
        {
            if (use == false)
            {
                return false;
            }
            if (def_name == "")
            {
                return false;
            }
            if (Operator != "OR")
            {
                return false;
            }
            SortedSet<string> s = new SortedSet<string>();
            foreach (string str in members)
            {
                s.Add(str);
            }
            if (s.SetEquals(list))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Applies the same set comparison as has_sorted_or_members, but only for NOT groups.
        /// </summary>
        public bool has_sorted_nand_members(SortedSet<string> list)
        {
            if (use == false)
            {
                return false;
            }
            if(def_name == "")
            {
                return false;
            }
            if( Operator != "NOT")
            {
                return false;
            }
            SortedSet<string> s = new SortedSet<string>();
            foreach (string str in members)
            {
                s.Add(str);
            }
            if (s.SetEquals(list))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns null unless this group is used and named s. For example, if the full list is {D,
        /// E, N}, a NOT group with members [N] yields {D, E}.
        /// </summary>
        public SortedSet<string> get_property_shift_list(singleA SingleA, string s)
        {
            if (use == false)
            {
                return null;
            }
            if (def_name == "")
            {
                return null;
            }
            if (def_name != s)
            {
                return null;
            }
            // The full list is requested with an empty key; for a NOT group, ExceptWith reduces
            // that set in place and the set is then returned.
            SortedSet<string> ss0 = SingleA.get_property_shift_list("");
            SortedSet<string> ss = new SortedSet<string>();
            foreach (string s1 in members)
            {
                ss.Add(s1);
            }
            if (Operator != "NOT")
            {
                return ss;
            }
            ss0.ExceptWith(ss);
            return ss0;
        }

        /// <summary>
        /// Builds a ShiftGroup XML fragment with one Shift element per line, using CRLF line
        /// endings; the shift code "Y" is never written.
        /// </summary>
        public string draw_xml(singleA SingleA)
        {
            string wstr = "";
            if (use == false)
            {
                return wstr;
            }
            if (def_name == "")
            {
                return wstr;
            }
            if (members.Count == 0)
            {
                return wstr;
            }
            // Lists the active shifts that are not in members. For example, active [D, E, N, Y]
            // with members [N] gives D and E, and Y is skipped. If nothing remains, the whole
            // group is dropped and "" is returned.
            if (Operator == "NOT")
            {
                List<string> members0 = SingleA.get_active_shift_list();
                wstr += "<ShiftGroup ID=\"";
                wstr += def_name;
                wstr += "\">\r\n";
                string s = "";
                foreach (string m0 in members0)
                {
                    bool ok = false;
                    foreach (string m in members)
                    {
                        if (m0 == m)
                        {
                            ok = true;
                        }
                    }
                    if (ok == false)
                    {
                        if (m0 == "Y")
                        {
                            continue;
                        }
                        s += "<Shift>";
                        s += m0;
                        s += "</Shift>\r\n";
                    }
                }
                if (s == "")
                {
                    return "";
                }
                wstr += s;
                wstr += "</ShiftGroup>\r\n";
            }
            else
            {
                // Members are written in their stored order and without escaping; if every member
                // is "Y", an empty ShiftGroup is still emitted, unlike in the NOT branch.
                wstr += "<ShiftGroup ID=\"" + def_name + "\">\r\n";
                foreach (string m in members)
                {
                    if (m == "Y")
                    {
                        continue;
                    }
                    wstr += "<Shift>";
                    wstr +=  m;
                    wstr +=  "</Shift>\r\n";
                }
                wstr += "</ShiftGroup>\r\n";
            }
            return wstr;
        }
    }
}
