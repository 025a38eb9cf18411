/*
 * Holds one schedule solution as named lists of strings, read from and written back to XML. The
 * main group keeps its names in order in names, and each name maps to a list; get_solution_data
 * and get_solution_bitmap pick a row by position in names and a column by position in that list.
 * Two further groups and a list of skill property texts are carried through parsing and writing.
 * Pattern and day-of-week cover evaluations are handed to the Match_ or Dayofweekcover object,
 * which receives this Solution. The nested STRINGS class turns one named list into, or back from,
 * its STRINGS, STRINGS2 or STRINGS3 element.
 */
using System.Collections.Generic;
using System.Xml;
using System.Drawing;

namespace schedule_nurse
{
    public class Solution
    {
        public bool is_solution = true;
        /// <summary>
        /// Private, so callers reach it only through the positional accessors, which go by the
        /// order in names.
        /// </summary>
        SortedDictionary<string, List<string>> solution_data = new SortedDictionary<string, List<string>>();

        /// <summary>
        /// Row order for the main group: index i in the accessors selects names[i], then that
        /// name's list.
        /// </summary>
        public List<string> names = new List<string>();
        public SortedDictionary<string, List<string>> solution_data2 = new SortedDictionary<string, List<string>>();

        public List<string> names2 = new List<string>();
        public SortedDictionary<string, List<string>> solution_data3 = new SortedDictionary<string, List<string>>();

        public List<string> names3 = new List<string>();
        public List<string> skill_properties = new List<string>();

        /// <summary>
        /// Leaves the main dictionary empty; make_class fills names and data together, one STRINGS
        /// element at a time.
        /// </summary>
        public Solution()
        {
            this.names = new List<string>();
            
            
            
        }
        /// <summary>
        /// Creates an empty list for each given name so add_solution_data can append to it; names
        /// refers to the caller's list itself.
        /// </summary>
        public Solution(List<string> names_)
        {
            this.names = names_;
            foreach (string i in this.names)
            {
                this.solution_data[i] = new List<string>();
            }
        }

        /// <summary>
        /// Element names are matched exactly and other children are ignored. If two groups share a
        /// NAME, the name is listed twice while the dictionary keeps only the last list.
        /// </summary>
        public void make_class(System.Xml.XmlNode root)
        {
           
            foreach (System.Xml.XmlNode child in root.ChildNodes)
            {
                string text3 = child.Name;
                if (text3 == "STRINGS")
                {
                    STRINGS ns = new STRINGS();
                    ns.make_class(child);
                    this.names.Add(ns.name);
                    this.solution_data[ns.name] = ns.strings;

                }
                else if (text3 == "STRINGS2")
                {
                    STRINGS ns2 = new STRINGS();
                    ns2.make_class(child);
                    this.names2.Add(ns2.name);
                    this.solution_data2[ns2.name] = ns2.strings;
                }
                else if (text3 == "STRINGS3")
                {
                    STRINGS ns3 = new STRINGS();
                    ns3.make_class(child);
                    this.names3.Add(ns3.name);
                    this.solution_data3[ns3.name] = ns3.strings;
                }
                else if (text3 == "SKILL_PROPERTY")
                {
                    this.skill_properties.Add(child.InnerText);
                }
            }
        }
        /// <summary>
        /// Writes the main group, then groups 2 and 3, then the skill properties, each in its names
        /// order, which is the order make_class reads them back.
        /// </summary>
        public string make_xml_string()
        {
            string text = "";
       
            text += "<Solution>";
            foreach (string item in this.names)
            {
                STRINGS ns = new STRINGS();
                ns.name = item;
                ns.strings = this.solution_data[item];
                text += ns.make_xml_string();
            }
            foreach (string item in this.names2)
            {
                // The number passed selects the STRINGS2 tag; 3 below selects STRINGS3.
                STRINGS ns2 = new STRINGS(2);
                ns2.name = item;
                ns2.strings = this.solution_data2[item];
                text += ns2.make_xml_string();
            }
            foreach (string item in this.names3)
            {
                STRINGS ns3 = new STRINGS(3);
                ns3.name = item;
                ns3.strings = this.solution_data3[item];
                text += ns3.make_xml_string();
            }
            foreach (string item in this.skill_properties)
            {
                text += "<SKILL_PROPERTY>";
                text += item;
                text += "</SKILL_PROPERTY>\r\n";
            }
            text += "</Solution>\r\n";
            return text;
        }
        /// <summary>
        /// i picks the name (row), j the position in its list; the constraint code calls this with
        /// a person index and a day. Indexes out of range throw.
        /// </summary>
        public string get_solution_data(int i, int j)
        {
            string name = this.names[i];
            List<string> list = this.solution_data[name];
            return list[j];
        }
        /// <summary>
        /// Same lookup as get_solution_data, then SchedulingPeriod turns the stored string into the
        /// image.
        /// </summary>
        public Bitmap get_solution_bitmap(SchedulingPeriod sp,int i, int j)
        {
            string name = this.names[i];
            List<string> list = this.solution_data[name];
            return sp.get_solution_bitmap(list[j]);
        }
        /// <summary>
        /// Appends to the end of row i, so values must be added in column order.
        /// </summary>
        public void add_solution_data(int i, string s)
        {
            List<string> list = this.solution_data[this.names[i]];
            list.Add(s);
        }
        public List<string> get_pattern_function_values(SchedulingPeriod sp, Match_ p, string option1)
        {
            return p.get_pattern_function_values(sp, this, option1);
        }
        public List<string> get_dayofweek_covers_function_values(SchedulingPeriod sp, Dayofweekcover c, string target_comment, string special_skill, string special_group,string option1)
        {
            return c.get_dayofweek_covers_function_values(sp, this, target_comment, special_skill, special_group,option1);
        }
        /// <summary>
        /// One named list; callers pass N as 1, 2 or 3 to choose the element tag.
        /// </summary>
        private class STRINGS
        {
            public string name;
            private int N;
            public List<string> strings = new List<string>();
            public STRINGS(int n=1)
            {
                N = n;
            }
            /// <summary>
            /// Takes NAME and every STRING child in document order; if NAME appears more than once,
            /// the last one wins.
            /// </summary>
            public void make_class(System.Xml.XmlNode root)
            {
               foreach (System.Xml.XmlNode child in root.ChildNodes)
            {
                string text3 = child.Name;
                if (text3 == "STRING")
                {
                    this.strings.Add(child.InnerText);
                }
                else if (text3 == "NAME")
                {
                    this.name = child.InnerText;
                }
            }
        }
        /// <summary>
        /// With N equal to 1 the tag is STRINGS; otherwise the number is appended, so N equal to 3
        /// gives STRINGS3 open and close tags. Item text is inserted as it is.
        /// </summary>
        public string make_xml_string()
        {
                string text = "";
                if (N == 1)
                    text += "<STRINGS>";
                else
                {
                    text += "<STRINGS";
                    text += N.ToString();
                    text += ">\r\n";
                }
                text += "<NAME>";
                text += this.name;
                text += "</NAME>\r\n";
                foreach (string item in this.strings)
                {
                    text += "<STRING>";
                    text += item;
                    text += "</STRING>\r\n";
                }
                if (N == 1)
                    text += "</STRINGS>\r\n";
                else
                {
                    text += "</STRINGS";
                    text += N.ToString();
                    text += ">\r\n";
                }
                return text;
            }
        }


    }
}
