/*
 * Holds one serializable macro definition: an on/off flag, a category from the Type enum, a name
 * and an integer value. get_macro_collections appends the name to the caller's collection only
 * when the macro is enabled and its category equals the requested one.
 */
using System;
using System.Windows.Forms;
using System.Collections.Specialized;
using System.Resources;
using ExtensionMethods;

namespace WindowsFormsApplication1
{
    [Serializable]
    public class macro
    {
        public enum Type
        {
            ROW,
            COLUMN,
            PAIR,
            PYTHON,
            SCHEDULE_SHIFT,
            SCHEDULE_TASK,
        }

        public bool use;
        public Type type;
        public int value;
        public string def_name = "";

        public macro()
        {
            use = false;
            def_name = "";
            type = Type.ROW;
            value = 0;
        }


        public macro(bool b, string d, Type t, int v)
        {
            use = b;
            // Whitespace is stripped only in this constructor, so names set here never contain
            // spaces.
            def_name = d.RemoveWhitespace();
            type = t;
            value = v;

        }

        public void get_macro_collections(Type t, StringCollection sc)
        {
            if (!use) return;

            if (type != t) return;

            sc.Add(def_name);
        }

        public int get_macro_value()
        {
            return value;
        }
    }
}
