/*
 * Keeps a list of macros, returns the value of the first enabled one matching a name and type, and
 * passes a string collection to each member in turn.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Resources;

namespace WindowsFormsApplication1
{
    [Serializable]
    public class macros
    {
        public List<macro> members = new List<macro>();
        public macros() { }
        /// <summary>
        /// Scans in list order, so duplicates resolve to the earliest entry; no match throws
        /// FormatException carrying the name.
        /// </summary>
        public int get_macro_value(string s, macro.Type type)
        {
            foreach (var m in members)
            {
                if (m.use && m.def_name == s && m.type == type)
                {
                    return m.get_macro_value();
                }
            }
            throw new FormatException(s);
        }
        public void add_macro(macro m)
        {
            members.Add(m);
        }
        /// <summary>
        /// Both parameters are ignored; each call appends ten default macros, so calling twice
        /// yields twenty.
        /// </summary>
        public void initialize(singleA SingleA, ResourceManager rm)
        {
            for (int i = 0; i < 10; i++)
            {
                add_macro(new macro());
            }
        }
        public void get_macro_collections(macro.Type t, StringCollection sc)
        {
            foreach (var m in members)
            {
                m.get_macro_collections(t, sc);
            }
        }
    }
}
