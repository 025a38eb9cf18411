/*
 * Represents one named group property: a list of allowed values that staff members can hold under
 * that name. It is written to XML as Skill elements and is also used to look up staff and to
 * register day lists. A property is usable only when use is set and def_name is non-empty, and
 * several methods return early, empty or null otherwise. When every non-blank value is a
 * non-negative integer, the constructor normalises the values to trimmed ASCII digits and drops
 * blanks.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using Syncfusion.Drawing;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Linq.Expressions;
using System.Collections.Specialized;
using ExtensionMethods;

namespace WindowsFormsApplication1
{
    [Serializable]
    public class group_property
    {
        public bool use = true;
        public string name = "GroupPropertyDef";///////////////////////////保存処理の基準クラス
        public string def_name = ""; 
        public List<string> members = new List<string>();

        /// <summary>
        /// A disabled placeholder with seven blank value slots, the kind
        /// group_properties.initialize uses for padding.
        /// </summary>
        public group_property() // 空っぽのコンストラクタ
        {
            def_name = "";
            use = false;
            for (int i = 0; i != 7; i++) { members.Add(""); }
        }
        /// <summary>
        /// Runs the integer check with replace set, so {"１２", " 3 ", ""} becomes {"12", "3"}; a
        /// list with any non-numeric value, or a disabled property, is kept as given.
        /// </summary>
        public group_property(List<string> array_, string name_, bool use_)//arg
        {
            members = array_;
            def_name = MyExtensions.RemoveWhitespace(name_);
            use = use_;
            if (def_name == "")
            {
                use = false;
            }
            is_positive_integer_group(true);
        }
        private void add_day_aggregate(string s, singleA SingleA, System.Resources.ResourceManager rm)
        {
            // Blank values are skipped before anything is passed to SingleA.DA.
            if (s.Length == 0)
            {
                return;
            }
            SingleA.DA.add_primitive_daylist(s, rm);
        }
        public void gen_day_aggregates(singleA SingleA, System.Resources.ResourceManager rm)
        {
            if (def_name == "") return;
            if (use == false) return;
            foreach (string elem in members)
            {
                add_day_aggregate(elem, SingleA, rm);
            }
        }

        public string draw_xml()
        {
            if (members.Count == 0) return "";
            if (use == false)
            {
                return "";
            }
            string tmp = "";
            foreach (string name_tmp in members)
            {
                tmp += "<Skill ID=\"";
                tmp += System.Security.SecurityElement.Escape(name_tmp);
                tmp += "\">";
                tmp += "<Label>";
                tmp += System.Security.SecurityElement.Escape(name_tmp);
                tmp += "</Label>";
                tmp += "</Skill>\r\n";
            }
            return tmp;
        }
        /// <summary>
        /// Builds a new list from Dic[def_name] in the set's sorted order. group_properties calls
        /// this only after matching def_name to a key of Dic; a missing key would throw
        /// KeyNotFoundException.
        /// </summary>
        public void replace(Dictionary<string, SortedSet<string>> Dic)
        {
            List<string> mem = new List<string>();
            foreach (string elem in Dic[def_name]) {
                mem.Add(elem);
            }
            members = mem;
        }

        public bool has_member(string s)
        {
            foreach (string t in members)
            {
                if (s == t) return true;
            }
            return false;
        }
        /// <summary>
        /// Appends only values not already present, keeping the existing order and any blank slots.
        /// </summary>
        public void add(Dictionary<string, SortedSet<string>> Dic)
        {
            foreach (string elem in Dic[def_name])
            {
                if (!has_member(elem))
                {
                    members.Add(elem);
                }
            }
        }
        /// <summary>
        /// Always begins with an empty entry, so a disabled property yields only that entry.
        /// </summary>
        public System.Collections.Specialized.StringCollection get_string_collection()
        {
            System.Collections.Specialized.StringCollection tmp = new System.Collections.Specialized.StringCollection();
            tmp.Add("");
            foreach (string name in members)
            {
                if ((use)&&(name.Length >= 1))
                {
                    tmp.Add(name);
                }
            }
            return tmp;
        }

        public void get_active_group_collections(System.Collections.Specialized.StringCollection sc)
        {
            if (use)
            {
                sc.Add(def_name);
            }
        }

        /// <summary>
        /// Adds the non-blank values of an enabled property; values already in sc are not filtered
        /// out.
        /// </summary>
        public void get_active_group_members_collections(System.Collections.Specialized.StringCollection sc)
        {
            if (use)
            {
                foreach (string name in members)
                {
                    if ((use) && (name.Length >= 1))
                    {
                        sc.Add(name);
                    }
                }
            }
        }

        /// <summary>
        /// Unlike get_string_collection, this ignores use and copies blank values as well.
        /// </summary>
        public System.Collections.Specialized.StringCollection get_members_collections(bool add_empty)
        {
            StringCollection sc = new StringCollection();
            if (add_empty)
            {
                sc.Add("");
            }
            foreach (string name in members)
            {
                sc.Add(name);
            }
            return sc;
        }

        /// <summary>
        /// When S is one of the values, the staff lookup uses this property's def_name as the key
        /// and S as the wanted value. Otherwise it returns null, so the caller can try the next
        /// property.
        /// </summary>
        public SortedSet<string> get_property_persons_list(singleA SingleA, string S)
        {
            if (use == false) return null;
            if (def_name == "") return null;
            foreach (string s in members)
            {
                if (s == "") continue;
                if (s == S)
                {
                    return SingleA.get_staff_properties().get_property_persons_list(def_name, S);
                }
            }
            return null;

        }

        /// <summary>
        /// Shifts each full-width digit '０' to '９' down to the matching ASCII digit by code offset,
        /// so "１２" becomes "12"; other characters are left alone.
        /// </summary>
        public static String ZenToHanNum(String s)
        {
            return Regex.Replace(s, "[０-９]", (Match p) => ((char)(p.Value[0] - '０' + '0')).ToString());
        }

        /// <summary>
        /// Values are trimmed and converted before parsing, and a parse failure leaves -1. Text,
        /// overflowing numbers and negatives such as "-5" therefore make the group non-numeric,
        /// while "0" passes. An empty or all-blank list counts as numeric.
        /// </summary>
        public bool is_positive_integer_group(bool replace = false)
        {
            if (use == false) { return false; }
            if (def_name == "") { return false; }
            bool ret = true;
            List<string> tmp_members = new List<string>();
            foreach (string m_ in members)
            {
                string m = m_.Trim();
                if (m == "") continue;
                string m2 = ZenToHanNum(m);
                tmp_members.Add(m2);
                int m3 = -1;
                try
                {
                    m3 = int.Parse(m2);
                }
                catch
                {

                }
                if (m3 < 0)
                {
                    ret = false;
                    break;
                }
            }
            // With replace set, the normalised list replaces members only when every value passed,
            // which also drops blank values.
            if (ret && replace)
            {
                members = tmp_members;
            }
            return ret;
        }
    }
}
