/*
 * Keeps a roster solution as a grid of ShiftLevel cells, one row per person and one cell per day,
 * along with two keyed tables of sequence-error text read from JSON. set_python_gui_json fills
 * both tables. calc_result_column and calc_result_row then look entries up by key and produce a
 * text and flag list for one grid column or row. initialize sizes the grid, and save_as_history
 * copies its non-empty cells into a new History. send_to_input, compare_history and
 * draw_autoroster_xml_solution all work from that History, so they only see cells saved by the
 * latest save_as_history call.
 */
using System;
using System.Collections.Generic;
using Microsoft.VisualBasic;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;
using System.Security;
using System.Resources;
using Syncfusion.Windows.Forms.Grid;
using System.Windows.Forms;
using System.Collections.Specialized;
using Newtonsoft.Json;

namespace WindowsFormsApplication1
{
    [Serializable]
    public class solution
    {
        /// <summary>
        /// Filled from the JSON "person" section and read by calc_result_row: each key maps to a
        /// list of string2 pairs, with the text in first and the color in second.
        /// </summary>
        public Dictionary<string, List<string2>> python_seq_error_person = new Dictionary<string, List<string2>>();
        /// <summary>
        /// Filled from the JSON "day" section and read by calc_result_column, using the same text
        /// and color pairs.
        /// </summary>
        public Dictionary<string, List<string2>> python_seq_error_day = new Dictionary<string, List<string2>>();
        /// <summary>
        /// Indexed as members[person position][day position], where positions follow the active
        /// person list and the day list.
        /// </summary>
        public List<List<ShiftLevel>> members = new List<List<ShiftLevel>>();
        /// <summary>
        /// Replaced by a new instance on each save_as_history call, so it never mixes cells from
        /// two saves.
        /// </summary>
        History history = new History();
        List<DateTime> alldays;
        List<string> allstaffs;
        #region Constructor

        public solution()
        {
        }

        public void maintenance(singleA SingleA)
        {
            // Re-creates either table only when it is null, so existing entries survive this call.
            if (python_seq_error_person == null)
            {
                python_seq_error_person = new Dictionary<string, List<string2>>();
            }
            if (python_seq_error_day == null)
            {
                python_seq_error_day = new Dictionary<string, List<string2>>();
            }
        }

        /// <summary>
        /// Returns the stored cell, so changes to it change members. When p or d is past the grid
        /// it returns a new, detached ShiftLevel instead.
        /// </summary>
        public ShiftLevel get_shift(int p, int d)
        {
            if (members.Count > p)
            {
                if (members[p].Count > d)
                {
                    return members[p][d];
                }
                else
                {
                    return new ShiftLevel();
                }
            }
            else
            {
                return new ShiftLevel();
            }
        }

        /// <summary>
        /// Turns the day-table entry for target_cmd into column cell texts. barray gets 1 for an
        /// entry with a non-empty color and 0 otherwise. For example, an entry with colors "red",
        /// "" and "blue" gives barray [1, 0, 1].
        /// </summary>
        public System.Collections.Specialized.StringCollection calc_result_column(singleA SingleA, string target_cmd, string option_cmd, ref List<int> barray)
        {
            System.Collections.Specialized.StringCollection SC = new System.Collections.Specialized.StringCollection();
            barray = new List<int>();
            // Keys are compared by equality, so at most one key matches and its list is used.
            foreach (string one_d in python_seq_error_day.Keys)
            {
                if (one_d == target_cmd)
                {
                    foreach (string2 one_ss in python_seq_error_day[one_d])
                    {
                        SC.Add(one_ss.first);
                        if (one_ss.second != "")
                        {
                            barray.Add(1);
                        }
                        else
                        {
                            barray.Add(0);
                        }
                    }
                }
            }
            // A missing key gives a count of 0, so that case is padded here too. For example, 3
            // entries against 5 active columns are replaced by 5 empty strings and 5 zeros.
            if (SC.Count != SingleA.get_active_columns())
            {
                SC = new System.Collections.Specialized.StringCollection();
                barray = new List<int>();
                for (int j = 0; j < SingleA.get_active_columns(); ++j)
                {
                    SC.Add("");
                    barray.Add(0);
                }
            }
            return SC;
        }
        /// <summary>
        /// Row counterpart of calc_result_column: it reads the person table and checks the length
        /// against the active staff count.
        /// </summary>
        public System.Collections.Specialized.StringCollection calc_result_row(singleA SingleA, string target_cmd, string option_cmd, ref List<int> barray)
        {
            System.Collections.Specialized.StringCollection SC = new System.Collections.Specialized.StringCollection();
            barray = new List<int>();
            foreach (string one_d in python_seq_error_person.Keys)
            {
                if (one_d == target_cmd)
                {
                    foreach (string2 one_ss in python_seq_error_person[one_d])
                    {
                        SC.Add(one_ss.first);
                        if (one_ss.second != "")
                        {
                            barray.Add(1);
                        }
                        else
                        {
                            barray.Add(0);
                        }
                    }
                }
            }
            // If the length does not equal the active staff count, the result is reset to that
            // many empty strings with all-zero flags.
            if (SC.Count != SingleA.get_active_staffs())
            {
                SC = new System.Collections.Specialized.StringCollection();
                barray = new List<int>();
                for (int j = 0; j < SingleA.get_active_staffs(); ++j)
                {
                    SC.Add("");
                    barray.Add(0);
                }
            }
            return SC;
        }

        /// <summary>
        /// Appends the keys to the caller's collection without clearing it first, in the
        /// dictionary's enumeration order.
        /// </summary>
        public void get_python_gui_seq_error_items_day(System.Collections.Specialized.StringCollection SC)
        {
            foreach (string key in python_seq_error_day.Keys)
            {
                SC.Add(key);
            }
        }
        public void get_python_gui_seq_error_items_person(System.Collections.Specialized.StringCollection SC)
        {
            foreach (string key in python_seq_error_person.Keys)
            {
                SC.Add(key);
            }
        }

        /// <summary>
        /// Expects value0.person and value0.day, each nested three levels deep down to objects that
        /// have a key and a value array. Each item in that array has a value and a color.
        /// </summary>
        public void set_python_gui_json(string Json)
        {
            try
            {
                // Member access is bound dynamically, so a JSON shape that does not match fails at
                // runtime and falls into the catch below. If the failure comes after the Clear
                // calls, the tables are left partly filled.
                dynamic jsondata = JsonConvert.DeserializeObject(Json);
                python_seq_error_person.Clear();
                python_seq_error_day.Clear();
                foreach (var one0 in jsondata.value0.person)
                {
                    foreach (var one00 in one0)
                    {
                        foreach (var one000 in one00)
                        {
                            string key = one000.key;
                            // A key that appears again replaces the list built for it earlier.
                            python_seq_error_person[key] = new List<string2>();
                            foreach (var one in one000.value)
                            {
                                string value1 = one.value;
                                string color1 = one.color;
                                string2 metastring = new string2(value1, color1);
                                python_seq_error_person[key].Add(metastring);
                            }
                        }
                    }
                }
                foreach (var one0 in jsondata.value0.day)
                {
                    foreach (var one00 in one0)
                    {
                        foreach (var one000 in one00)
                        {
                            string key = one000.key;
                            python_seq_error_day[key] = new List<string2>();
                            foreach (var one in one000.value)
                            {
                                string value1 = one.value;
                                string color1 = one.color;
                                string2 metastring = new string2(value1, color1);
                                python_seq_error_day[key].Add(metastring);
                            }
                        }
                    }
                }
            }
            catch
            {
                // Errors are reported only through this message box, and nothing is rethrown to
                // the caller.
                MessageBox.Show("Can't convert json in python seq error\n");
            }
        }

        public string draw_autoroster_xml_solution(singleA SingleA)
        {
            // Draws from the History built by the last save_as_history call, not directly from
            // members.
            return history.draw_autoroster_solution(SingleA);
        }

        public void send_to_input(singleA SingleA)
        {
            // Passes the saved History to the schedules object.
            SingleA.get_schedules().receive_from_solution(SingleA, history);
        }
        public History compare_history(singleA SingleA)
        {
            // Compares the saved History with the History held by the schedules.
            return history.compare_history(SingleA, SingleA.get_schedules().get_history());
        }

        public void save_as_history(singleA SingleA)
        {
            history = new History();
            // The day and person lists are kept in fields as well as used by the loops below.
            alldays = SingleA.get_alldays_list();
            allstaffs = SingleA.get_active_persons_list();

            // countperson and countday track list positions so that each name and date lines up
            // with the matching members index.
            int countperson = 0;
            //각 사람
            foreach (string one_member in allstaffs)
            {
                int countday = 0;
                foreach (DateTime one_day in alldays)
                {
                    // members is indexed by position in the active person list and the all-days
                    // list, so it must have at least that many rows, or this throws. Days beyond
                    // a row's length are skipped.
                    // Cells with an empty shift are not written to the history.
                    if (countday < members[countperson].Count && members[countperson][countday].shift != "")
                    {
                        // Stores the cell for this person and date in the new History.
                        history.set_history(one_member, one_day, members[countperson][countday]);
                    }
                    countday++;
                }
                countperson++;
            }
        }

        public void initialize(singleA SingleA, ResourceManager rm)
        {
            // Builds a grid of default cells sized by the active day and staff counts.
            int d_size = SingleA.get_active_days();
            int p_size = SingleA.get_active_staffs();
            for (int i = 0; i < p_size; ++i)
            {
                List<ShiftLevel> lss = new List<ShiftLevel>();
                for (int j = 0; j < d_size; ++j)
                {
                    ShiftLevel SSL = new ShiftLevel();
                    lss.Add(SSL);
                }
                // Rows are appended without clearing members first, so a second call adds another
                // full set of rows after the existing ones.
                members.Add(lss);
            }
        }
        #endregion
    }
}
