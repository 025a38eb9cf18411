/*
 * Holds one staff member's record: the shifts and tasks they may take, a comment, and a map from
 * group property names to the value chosen for each. Lookups add this member's name to a caller's
 * collection when the record is enabled and holds the requested property values, and draw_xml
 * writes the record as an Employee element. update_property keeps the map in step with the current
 * group properties: every property gets a key, values no longer offered are cleared, and keys of
 * removed properties are dropped.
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
using ExtensionMethods;


namespace WindowsFormsApplication1
{
    [Serializable]
    public class staff_property
    {
        public bool use;
        public string name = "StaffPropertyDef";//////////// 保存処理の基準クラス
        public string def_name = "";
        public SortedSet<string> shifts = new SortedSet<string>();
        public SortedSet<string> tasks = new SortedSet<string>();
        /// <summary>
        /// Lookup tables filled from shifts or tasks by the constructors; update_shifts and
        /// maintenance recreate them when they are null.
        /// </summary>
        private Dictionary<string, bool> task_dic = new Dictionary<string, bool>();
        private Dictionary<string, bool> shift_dic = new Dictionary<string, bool>();
        /// <summary>
        /// Keys are group property names and values are the member's chosen value for that
        /// property, empty when none is chosen.
        /// </summary>
        public Dictionary<string, string> properties = new Dictionary<string, string>();
        private string comment = "";

        /// <summary>
        /// for_shift decides whether shift_array becomes shifts or tasks, and the set is held by
        /// reference. The record starts disabled and unnamed.
        /// </summary>
        public staff_property(SortedSet<string> shift_array, bool for_shift = true)//empty_constructor
        {
            def_name = "";
            use = false; 
            if (for_shift)
            {
                shifts = shift_array;
                foreach (string shift in shifts)
                {
                    shift_dic[shift] = true;
                }
            }
            else
            {
                tasks = shift_array;
                foreach (string task in tasks)
                {
                    task_dic[task] = true;
                }
            }
        }

        /// <summary>
        /// An enabled record whose only property pairs the resource "allmember" with "all",
        /// matching the all-members group property that group_properties.initialize creates.
        /// </summary>
        public staff_property(string name_, System.Resources.ResourceManager rm)//staff　indifferenct constructor
        {
            def_name = MyExtensions.RemoveWhitespace(name_);
            use = true;
            properties = new Dictionary<string, string>()
            {
                  {rm.GetString("allmember"), rm.GetString("all")}
            };
        }

        /// <summary>
        /// Whitespace is removed from the name, and the record is disabled when name_ is empty.
        /// </summary>
        public staff_property(string name_, string comment_, SortedSet<string> shift_array, SortedSet<string> task_array, Dictionary<string, string> obj, bool use_)//assigned_constarctor
        {
            def_name = MyExtensions.RemoveWhitespace(name_);
            comment = comment_;
            shifts = shift_array;
            tasks = task_array;
            foreach (string shift in shifts)
            {
                shift_dic[shift] = true;
            }
            properties = obj;
            use = (name_ == "")?false : use_;
        }

        /// <summary>
        /// Adds def_name to staff_names when the key holds exactly value; callers build up the set
        /// across members.
        /// </summary>
        public void get_property_persons_list(string key, string value, SortedSet<string> staff_names)
        {
            if (use == false)
            {
                return;
            }
            if (def_name == "")
            {
                return;
            }
            if (properties.ContainsKey(key) && properties[key] == value)
            {
                staff_names.Add(def_name);
            }
        }

        /// <summary>
        /// Checks only values, not keys, so any property whose chosen value equals group_name
        /// counts.
        /// </summary>
        public bool has_property(string group_name)
        {
            if (use == false)
            {
                return false;
            }
            if (def_name == "")
            {
                return false;
            }
            if (properties.ContainsValue(group_name))
            {
                return true;
            }
            return false;
        }

        public string get_property(System.Resources.ResourceManager rm, string key)
        {
            // The resource text for "comment" acts as a special key that returns the comment
            // instead of a property value.
            if (key == rm.GetString("comment"))
            {
                return get_comment(); 
            }
            else if (properties.ContainsKey(key))
            {
                return properties[key];
            }
            else
            {
                return "";
            }
        }

        private SortedSet<string> get_shift()
        {
            return shifts;
        }

        public string get_comment()
        {
            if (comment == null)
            {
                return "";
            }
            return comment;
        }

        public string get_key_value(string key)
        {
            if (properties.ContainsKey(key))
            {
                return properties[key];
            }
            return "";
        }

        /// <summary>
        /// Every key-value pair must match before the name is added, so an empty list adds any
        /// enabled member.
        /// </summary>
        public void get_group_property_persons(List<string2> group_property_list, List<string> persons)
        {
            if (use == false)
            {
                return;
            }
            bool okay = true;
            foreach (string2 key_value in group_property_list)
            {
                if (!properties.ContainsKey(key_value.first) || properties[key_value.first] != key_value.second) { okay = false; };
            }
            if (okay)
            {
                persons.Add(def_name);
            }
        }

        /// <summary>
        /// Overwrites the comment and sets each pair from Dic[def_name], leaving other keys as they
        /// were; Dic must contain def_name or the lookup throws.
        /// </summary>
        public void add_staff_property(string comment_, Dictionary<string, SortedSet<string2>> Dic)
        {
            comment = comment_;
            foreach (string2 elem in Dic[def_name])
            {
                properties[elem.first] = elem.second;
            }
        }

        public string draw_xml(singleA SingleA)
        {
            if (use == false)
            {
                return "";
            }
            string tmp = "<Employee ID=\"";
            tmp += def_name;
            tmp += "\">\r\n";
            // Writes one ContractID for each used group name whose person list from SingleA
            // includes this member.
            foreach (string str in SingleA.get_row_constraints().get_used_group_names())
            {
                if (SingleA.get_property_persons_list(str).Contains(def_name))
                {
                    tmp += "<ContractID>";
                    tmp += str;
                    tmp += "</ContractID>\r\n";
                }
            }
            // Only non-empty values become Skill elements, escaped for XML; the keys are not
            // written.
            if (properties.Count >= 1) {
                tmp += "<Skills>\r\n";
                foreach (string key in properties.Keys)
                {
                    var v = properties[key];
                    if (v == "") continue;
                    tmp += "<Skill>";
                    tmp += System.Security.SecurityElement.Escape(v);
                    tmp += "</Skill>\r\n";
                }
                tmp += "</Skills>\r\n";
            }
            tmp += "</Employee>\r\n";

            return tmp;
        }

        /// <summary>
        /// Replaces a null comment, tasks or task_dic with an empty value, so later code can use
        /// them without null checks.
        /// </summary>
        public void maintenance(singleA SingleA)
        {
            if (comment == null) comment = "";
            if (tasks == null) tasks = new SortedSet<string>();
            if (task_dic == null) task_dic = new Dictionary<string, bool>();
        }

        /// <summary>
        /// Keeps the shifts still present in new_shift_lib and adds all of new_set; for example,
        /// shifts {A, B}, library {B, C} and new set {D} give {B, D}.
        /// </summary>
        public void update_shifts(SortedSet<string> new_shift_lib, SortedSet<string> new_set)
        {
            if (shift_dic == null) shift_dic = new Dictionary<string, bool>();//new member
            SortedSet<string> tmp_shifts = new SortedSet<string>();
            foreach (string shift in shifts)
            {
                if (new_shift_lib.Contains(shift))
                {
                    tmp_shifts.Add(shift);
                }
            }
            foreach (string ele in new_set)
            {
                tmp_shifts.Add(ele);
            }
            shifts = tmp_shifts;
        }

        public void replace_tasks(SortedSet<string> new_task_array)
        {
            tasks = new_task_array;
        }

        public void replace_shifts(SortedSet<string> new_shifts_array)
        {
            shifts = new_shifts_array;
        }

        /// <summary>
        /// Applies the same rule as update_shifts to tasks, with new_task_array as the library.
        /// </summary>
        public void update_tasks(SortedSet<string> new_task_array, SortedSet<string> new_portions)
        {
            SortedSet<string> tmp_shifts = new SortedSet<string>();
            foreach (string shift in tasks)
            {
                if (new_task_array.Contains(shift))
                {
                    tmp_shifts.Add(shift);
                }
            }
            foreach (string ele in new_portions)
            {
                tmp_shifts.Add(ele);
            }
            tasks = tmp_shifts;
        }

        /// <summary>
        /// Example: properties {S: "a", Old: "x"} with one group property S offering {b} gives {S:
        /// ""}, because the first loop clears "a" and the second drops Old.
        /// </summary>
        public void update_property(List<group_property> gp)
        {
            foreach (group_property elem in gp)
            {
                if (properties.ContainsKey(elem.def_name))
                {
                    string value = properties[elem.def_name];
                    if (!elem.members.Contains(value))
                    {
                        properties[elem.def_name] = "";
                    }
                }
                else
                {
                    properties[elem.def_name] = "";
                }
            }
            // The keys are copied to a new list because removing from a Dictionary while
            // enumerating its keys throws InvalidOperationException.
            foreach (string key in new List<string>(properties.Keys))
            {
                bool found = false;
                foreach (group_property elem in gp)
                {
                    if (elem.def_name == key) found = true;
                }
                if (!found)
                {
                    properties.Remove(key);
                }
            }
        }
    }
}
