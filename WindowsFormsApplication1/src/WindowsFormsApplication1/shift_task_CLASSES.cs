/*
 * Holds small shared value types and helpers: a Json.NET date converter, a comparable string pair,
 * a per-task table of max/min string pairs keyed by attribute, a string triple, and a deep-copy
 * extension. DeepClone round-trips an object through BinaryFormatter, so every type it copies,
 * like the collection members in these files, must be marked Serializable.
 */
namespace WindowsFormsApplication1
{
    using ExtensionMethods;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.Serialization.Formatters.Binary;

    /// <summary>
    /// Serializes dates as year-month-day only, with no time part.
    /// </summary>
    [Serializable]
    class CustomDateTimeConverter : IsoDateTimeConverter
    {
        public CustomDateTimeConverter()
        {
            base.DateTimeFormat = "yyyy-MM-dd";
        }
    }


    /// <summary>
    /// Orders pairs by first and then by second, using string comparison.
    /// </summary>
    [Serializable]
    public class string2 : IComparable
    {
        public string first = "";
        public string second = "";
        public string2(string f, string s)
        {
            first = f; second = s;
        }
        public string2()
        {
        }
        // first and second read as a (src, dest) shift pair
        public string src { get { return first; } }
        public string dest { get { return second; } }
        public int CompareTo(object obj)
        {
            // A null sorts before any pair, and any other type throws.
            if (obj == null) return 1;

            if (this.GetType() != obj.GetType()) { throw new ArgumentException("Can not compare to other type of objects.\n"); }

            if (first.CompareTo(((string2)obj).first) == 0)
            {
                return second.CompareTo(((string2)obj).second);
            }
            return first.CompareTo(((string2)obj).first);
        }
    }


    /// <summary>
    /// Holds per-attribute lists of pairs in which first is a maximum and second a minimum, both as
    /// text.
    /// </summary>
    [Serializable]
    public class string_string2_list
    {
        public string task_name;
        public Dictionary<string, List<string2>> Dic = new Dictionary<string, List<string2>>();

        public string_string2_list()
        {
        }

        public string_string2_list(string s, Dictionary<string, List<string2>> Dic_)
        {
            Dic = Dic_;
            task_name = s;
        }

        /// <summary>
        /// Walks each attribute's pairs. An empty max means no upper bound (-1), and an empty min
        /// means 0. Returns false on the first pair whose max is below its min or whose text does
        /// not parse; attribute_Name and col are then left on that pair's attribute and index.
        /// Example: ("3","5") fails and ("","5") passes. On success, both refs hold the last
        /// attribute and its pair count.
        /// </summary>
        public bool check_max_min(ref int col, ref string attribute_Name)
        {
            foreach (string attribute in Dic.Keys)
            {
                attribute_Name = attribute;
                col = 0;
                foreach (string2 num in Dic[attribute])
                {
                    try
                    {
                        int max = -1;
                        int min = 0;
                        if (num.first != "")
                        {
                            max = int.Parse(num.first);
                        }
                        if (num.second != "")
                        {
                            min = int.Parse(num.second);
                        }
                        if (max >= 0 && max < min) return false;
                    }
                    catch (Exception)
                    {
                        return false;
                    }
                    col++;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns true when s is task_name plus _max, or task_name plus some attribute key plus
        /// _max; for example, "T1_max" matches task_name "T1". Replace removes every occurrence of
        /// the text, not just a suffix.
        /// </summary>
        public bool check_max_str(string s)
        {
            if (s.Replace("_max", "") == task_name) return true;
            foreach (string attribute in Dic.Keys)
            {
                string s_cmp = attribute + "_max";
                if (s.Replace(s_cmp, "") == task_name) return true;
            }
            return false;
        }

        /// <summary>
        /// Applies the same test with the _min suffix.
        /// </summary>
        public bool check_min_str(string s)
        {
            if (s.Replace("_min", "") == task_name) return true;
            foreach (string attribute in Dic.Keys)
            {
                string s_cmp = attribute + "_min";
                if (s.Replace(s_cmp, "") == task_name) return true;
            }
            return false;
        }




        public int get_items()
        {
            return Dic.Count;
        }

        /// <summary>
        /// Returns the minimum text of pair i for a present attribute, or an empty string for an
        /// absent one. i must be within that attribute's list.
        /// </summary>
        public string get_min(string attribute, int i)
        {
            foreach (string attribute_ in Dic.Keys)
            {
                if (attribute == attribute_)
                {
                    return Dic[attribute][i].second;
                }
            }
            return "";
        }

        /// <summary>
        /// Counterpart of get_min that returns the maximum text.
        /// </summary>
        public string get_max(string attribute, int i)
        {
            foreach (string attribute_ in Dic.Keys)
            {
                if (attribute == attribute_)
                {
                    return Dic[attribute][i].first;
                }
            }
            return "";
        }
    }

    [Serializable]
    public class string3
    {
        public string first = "";
        public string second = "";
        public string third = "";
        public string3(string f, string s, string t)
        {
            first = f; second = s; third = t;
        }
    }

    public static class ObjectExtension
    {
        /// <summary>
        /// Serializes into memory and reads the result back, giving a copy that shares no objects
        /// with src.
        /// </summary>
        public static T DeepClone<T>(this T src)
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                BinaryFormatter binaryFormatter = new BinaryFormatter();
                binaryFormatter.Serialize(memoryStream, src);
                memoryStream.Seek(0, SeekOrigin.Begin);

                return (T)binaryFormatter.Deserialize(memoryStream);
            }
        }
    }
}
