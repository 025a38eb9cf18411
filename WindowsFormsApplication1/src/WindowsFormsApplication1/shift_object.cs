/*
 * Holds one shift definition: its name, display color and label, a count, optional work hours, and
 * two alternate label and color slots. Color lookups and tag building respond only while use is
 * true. The ShiftLevel overload of get_shift_color picks an alternate color when the level's a_ix
 * falls inside the slots. draw_xml writes the shift as a Shift XML element.
 */
namespace WindowsFormsApplication1
{
    using ExtensionMethods;
    using System;
    using System.Collections.Generic;

    [Serializable]
    public class shift_object
    {
        private const int default_another_labels = 2;
        public bool use = true;
        public string name = "ShiftDef";
        public string def_name = "";
        public bool auto_schedule = true;
        public string color = "";
        public string label = "";
        /// <summary>
        /// Alternate label and color slots are paired by index. Both constructors create two of
        /// each, Gray with empty labels.
        /// </summary>
        public List<string> another_labels = new List<string>();
        public List<string> another_colors = new List<string>();
        /// <summary>
        /// Set through set_num_cnt; the default constructor starts it at 0.
        /// </summary>
        public int num_cnt;
        public int work_hours = -1;

        /// <summary>
        /// Overrides the field initializer so that a default shift is inactive.
        /// </summary>
        public shift_object()
        {
            this.use = false;
            this.def_name = "";
            this.color = "Gray";
            this.label = "";
            this.num_cnt = 0;
            for (int i = 0; i < 2; i++)
            {
                this.another_colors.Add("Gray");
                this.another_labels.Add("");
            }
        }

        public string get_shift_color(string shift)
        {
            if (this.use == false)
            {
                return ("");
            }
            if (this.def_name != shift)
            {
                return ("");
            }
            return (this.color);
        }

        /// <summary>
        /// An in-range a_ix selects that alternate color. Any other value, such as -1, falls back
        /// to the main color. Example: a_ix 1 with two slots returns another_colors[1].
        /// </summary>
        public string get_shift_color(ShiftLevel SL)
        {
            if (this.use == false)
            {
                return ("");
            }
            if (this.def_name != SL.shift)
            {
                return ("");
            }
            if (SL.a_ix >= 0 && SL.a_ix < another_colors.Count)
            {
                return (another_colors[SL.a_ix]);
            }
            return (this.color);
        }

        public shift_object(bool use_, string def_name_, string color_, string label_)
        {
            // A null or empty def_name forces use to false, and whitespace is stripped from
            // def_name and label.
            this.use = ((def_name_ == null) || (def_name_ == "")) ? false : use_;
            this.def_name = def_name_.RemoveWhitespace();
            this.color = color_;
            this.label = label_.RemoveWhitespace();
            for (int i = 0; i < 2; i++)
            {
                this.another_colors.Add("Gray");
                this.another_labels.Add("");
            }
        }

        public int get_another_labels_size()
        {
            return (this.another_labels.Count);
        }

        public void set_num_cnt(int n)
        {
            this.num_cnt = n;
        }

        /// <summary>
        /// Adds the main tag with index -1, then one tag per non-empty alternate label carrying its
        /// slot index. An alternate label "N" in slot 0 therefore shows as "N 0".
        /// </summary>
        public void make_label_tag_class(List<label_tag_class> list)
        {
            if (this.use == false)
            {
                return;
            }
            if (this.def_name == "")
            {
                return;
            }
            label_tag_class tag = new label_tag_class(this.def_name, -1, this.label, this.color, false);
            list.Add(tag);
            for (int i = 0; i < another_labels.Count; i++)
            {
                if (another_labels[i] == "") { continue; }
                label_tag_class another_tag = new label_tag_class(this.def_name, i, this.another_labels[i], this.another_colors[i], false);
                list.Add(another_tag);
            }
        }

        /// <summary>
        /// Returns an empty string for an inactive shift or one named Y. The Label element carries
        /// def_name. The AutoAllocate element is written only when auto_schedule is true, so when
        /// it is present it always reads true.
        /// </summary>
        public string draw_xml()
        {
            string r = "";
            if (this.use == false)
            {
                return (r);
            }
            if (this.def_name == "Y")
            {
                return (r);
            }
            r = "<Shift ID=\"";
            r += this.def_name;
            r += "\">\r\n";
            r += "<Color>";
            r += this.color;
            r += "</Color>\r\n";
            r += "<Label>";
            r += this.def_name;
            r += "</Label>\r\n";
            if (this.auto_schedule == true)
            {
                r += "<AutoAllocate>";
                r += auto_schedule == true ? "true" : "false";
                r += "</AutoAllocate>\r\n";
            }
            r += "</Shift>\r\n";
            return (r);
        }
    }
}
