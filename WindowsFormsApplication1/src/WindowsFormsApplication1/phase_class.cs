/*
 * Holds one shift's name and its phase units, and passes most requests on to each unit in list
 * order: phase numbering, planned tasks, phase names, colours, label tags and active phase
 * definitions. Methods that take a shift name act only when it equals shift_name, so callers can
 * send the same request to every shift. The other methods act whatever the shift, and the units
 * decide whether they apply. The list may share phase_unit objects with other holders, so a change
 * made through one unit shows in both.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace WindowsFormsApplication1
{
    /// <summary>
    /// The phases of the day that one shift covers; list holds phase_units, which may be the same
    /// objects as phases.dayphase_list.
    /// </summary>
    [Serializable]
    public class phase_class
    {
        /// <summary>
        /// Compared by exact string equality in every shift check below.
        /// </summary>
        public string shift_name;
        public List<phase_unit> list;

        public phase_class()
        {
            shift_name = "";
            list = new List<phase_unit>();
        }

        public phase_class(string shift_name_, List<phase_unit> list_)
        {
            shift_name = shift_name_;
            list = list_;
        }

        /// <summary>
        /// no is passed by reference, so whatever one unit does to the counter carries on to the
        /// next unit and back to the caller.
        /// </summary>
        public void set_phase_no(ref int no, Dictionary<string, int> ss)
        {
            foreach (phase_unit pu in list)
            {
                pu.set_phase_no(ref no, ss);
            }
        }

        /// <summary>
        /// Only ALIAS units are counted; an empty list gives 0.
        /// </summary>
        public int get_number_of_alias_unit()
        {
            int ret = 0;
            foreach (phase_unit pu in list)
            {
                if (pu.type == phase_unit.Type.ALIAS)
                {
                    ret++;
                }
            }
            return ret;
        }

        /// <summary>
        /// Records SL at every primary phase of this shift, when shift is this shift.
        /// </summary>
        public void set_planned_task(string person, DateTime DT, string shift, History HTask, ShiftLevel SL)
        {
            // A call for another shift does nothing, so the caller need not find the matching
            // shift first.
            if (shift != shift_name)
            {
                return;
            }
            foreach (phase_unit pu in list)
            {
                pu.set_planned_task(person, DT, HTask, SL);
            }
        }

        /// <summary>
        /// There is no shift check here; every unit receives phase ph, and each unit decides
        /// whether it applies.
        /// </summary>
        public void set_planned_task(string person, DateTime DT, int ph, History HTask, string task)
        {
            foreach (phase_unit pu in list)
            {
                pu.set_planned_task(person, DT, ph, HTask, task);
            }
        }

        /// <summary>
        /// The first unit that returns a non-empty name for n wins; "" means no unit knows n, or
        /// the list is empty.
        /// </summary>
        public string get_phase_name(int n)
        {
            foreach (phase_unit pu in list)
            {
                string s = pu.get_phase_name(n);
                if (s != "")
                {
                    return s;
                }
            }
            return "";
        }

        /// <summary>
        /// Units without a primary phase add nothing, so the result can be shorter than list, or
        /// empty.
        /// </summary>
        public List<int> get_phase_no_list()
        {
            List<int> ret = new List<int>();
            foreach (phase_unit pu in list)
            {
                if (pu.has_primary_phase())
                {
                    ret.Add(pu.phase_no);
                }
            }
            return ret;
        }

        /// <summary>
        /// Adds shift_name to sc the first time any member shows it; ss is shared by the members.
        /// </summary>
        public void get_shift_collection(SortedSet<string> ss, StringCollection sc)
        {
            // Two phase_class objects with the same shift_name add one entry to sc between them,
            // placed where the first was seen.
            if (ss.Contains(shift_name))
            {
                return;
            }
            ss.Add(shift_name);
            sc.Add(shift_name);
        }

        public bool has_phase(string shift)
        {
            // A shift with no units counts as not having any phases.
            return shift == shift_name && list.Count > 0;
        }

        public void get_color_list(List<string> colors)
        {
            foreach (phase_unit pu in list)
            {
                pu.get_color_list(colors);
            }
        }

        /// <summary>
        /// True when a primary unit of this shift has the name of pu.
        /// </summary>
        public bool has_phase_unit(phase_unit pu)
        {
            // Units are matched by name, not by reference, and ALIAS units never match even if the
            // name is the same.
            foreach (phase_unit u in list)
            {
                if (u.type == phase_unit.Type.PRIMARY && u.name == pu.name)
                {
                    return true;
                }
            }
            return false;
        }

        public void get_active_phase_defs(string shift, List<string> defs)
        {
            // Same shift filter as set_planned_task.
            if (shift != shift_name)
            {
                return;
            }
            foreach (phase_unit pu in list)
            {
                pu.get_active_phase_defs(defs);
            }
        }

        /// <summary>
        /// Units add their labels in list order.
        /// </summary>
        public void make_label_tag_class(List<label_tag_class> labels)
        {
            foreach (phase_unit pu in list)
            {
                pu.make_label_tag_class(labels);
            }
        }
    }
}
