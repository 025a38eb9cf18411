/*
 * Edits the phase objects held by a singleA in a grid. Each data row is one object: an enable
 * check box, name, color, label, count, work hours and one task combo per phase of the day.
 * set_datagridview_from_singleA must run first. It stores the resource manager, singleA and Form7,
 * subscribes to the grid's row, column and zebra events, deep-copies the objects into list and
 * draws them from row 2 on, since rows 0 and 1 are headers. Each button click runs save_data_grid,
 * which validates through check_data_gridview, rebuilds list from every data row, writes it back
 * to the singleA and notifies Form7. The get_active_* methods read list, so grid edits reach them
 * only after a successful save.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using ExtensionMethods;
using Syncfusion.Windows.Forms.Grid;

namespace WindowsFormsApplication1
{
    public partial class UserControl9 : UserControl
    {

        //Base object declaration
        ResourceManager rm;
        /// <summary>
        /// rm, SingleA, SGW and form7 stay null until set_datagridview_from_singleA assigns them,
        /// so nothing that uses them may run before it.
        /// </summary>
        singleA SingleA;
        SaveGridControlWidth SGW;
        Form7 form7;
        /// <summary>
        /// Columns 0 to 6 are fixed (row number, enable, name, color, label, count, work hours).
        /// The phase columns start at 7, so ColCount is default_cols + phase_cnt - 1; with 3 phases
        /// that gives 9, the last column index.
        /// </summary>
        const int default_cols = 7;

        /// <summary>
        /// Holds a deep copy of the singleA's members, not the live objects, so edits reach the
        /// singleA only through set_members in save_data_grid.
        /// </summary>
        private List<phase_object> list = new List<phase_object>();
        /// <summary>
        /// Phases per day, read once at setup; draw_format and save_data_grid use it for the number
        /// of task columns.
        /// </summary>
        private int phase_cnt = 0;




        /// <summary>
        /// Only builds the designer controls; the grid stays empty until
        /// set_datagridview_from_singleA is called.
        /// </summary>
        public UserControl9()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns names in list order and includes only entries whose use flag is set; an empty
        /// list gives an empty result.
        /// </summary>
        public List<string> get_active_task_defs()
        {
            List<string> _get_active_task_defs = new List<string>();

            foreach (var a_object in list)
            {
                if (a_object.use == true)
                {
                    _get_active_task_defs.Add(a_object.def_name);
                }
            }
            return _get_active_task_defs;
        }

        /// <summary>
        /// Returns the same object references held in list, so changes to them also change list.
        /// </summary>
        public List<phase_object> get_active_task_object()
        {
            List<phase_object> _get_active_task_object = new List<phase_object>();

            foreach (var a_object in list)
            {
                if (a_object.use == true)
                {
                    _get_active_task_object.Add(a_object);
                }
            }
            return _get_active_task_object;
        }

        /// <summary>
        /// Fills one grid row i from so, and sets each cell's editor type before its value so the
        /// value lands in a check box, color editor or combo.
        /// </summary>
        private void draw_format(phase_object so, int i, StringCollection sc3)
        {
            // Both choice lists are rebuilt on every call, once per drawn row.
            StringCollection sc4 = make_work_hours(rm);
            StringCollection sc5 = make_count(rm);

            gridControlEx1[i, 1].CellType = GridCellTypeName.CheckBox;
            gridControlEx1[i, 1].CheckBoxOptions = new GridCheckBoxCellInfo("true", "false", "", true);

            gridControlEx1[i, 3].CellType = GridCellTypeName.ColorEdit;
            // The check box is configured with "true"/"false" but this writes "True"/"False";
            // validation and saving accept both spellings.
            gridControlEx1[i, 1].CellValue = so.use ? "True" : "False";
            gridControlEx1[i, 2].CellValue = so.def_name;
            gridControlEx1[i, 3].CellValue = so.color;
            gridControlEx1[i, 4].CellValue = so.label;

            gridControlEx1[i, 5].CellType = GridCellTypeName.ComboBox;
            gridControlEx1[i, 5].ChoiceList = sc5;
            // A count of 0 is shown blank, and save_data_grid turns a blank cell back into 0, so
            // the value round-trips.
            gridControlEx1[i, 5].CellValue = so.num_cnt == 0 ? "" : so.num_cnt.ToString();


           gridControlEx1[i, 6].CellType = GridCellTypeName.ComboBox;
            gridControlEx1[i, 6].ChoiceList = sc4;
            gridControlEx1[i, 6].CellValue = get_time_string(so.work_hours);


            // Draws one task combo per phase. An object with fewer tasks than phases leaves the
            // extra cells empty; tasks past phase_cnt are not shown.
            for (int k = 0; k < phase_cnt; k++)
            {
                gridControlEx1[i, 7 + k].CellType = GridCellTypeName.ComboBox;
                gridControlEx1[i, 7 + k].ChoiceList = sc3;
                if (k < so.tasks.Count)
                {
                    gridControlEx1[i, 7 + k].Text = so.tasks[k];
                }
            }
        }

        /// <summary>
        /// Grid event handler: inserts one empty row above the current cell. Row 0 is excluded by
        /// the nn &gt;= 1 test.
        /// </summary>
        private void row_insert(object sender, EventArgs e)
        {
            int nn = gridControlEx1.CurrentCell.RowIndex;
            if (nn >= 1)
            {
                StringCollection sc3 = SingleA.get_active_task_collections(true);
                gridControlEx1.Rows.InsertRange(nn, 1);
                // A fresh phase_object supplies the row's default cell values and editors, so the
                // new row looks like a loaded one.
                draw_format(new phase_object(), nn, sc3);
            }
            // Inserting shifts the rows below by one, which flips their even/odd parity, so every
            // row is recolored.
            make_zebla();
        }

        /// <summary>
        /// Appends a formatted empty row after the last one. nn is RowCount + 1 and therefore
        /// always at least 1.
        /// </summary>
        private void row_add(object sender, EventArgs e)
        {
            int nn = gridControlEx1.RowCount + 1;

            if (nn >= 1)
            {
                StringCollection sc3 = SingleA.get_active_task_collections(true);
                gridControlEx1.Rows.InsertRange(nn, 1);
                draw_format(new phase_object(), nn, sc3);
            }

            make_zebla();
        }

        private void make_zebla_handler(object sender, EventArgs e)
        {
            make_zebla();
        }

        /// <summary>
        /// hw counts quarter hours. hours = hw / 4 and minutes = (hw % 4) * 15, so hw = 10 gives 2
        /// and 30, joined by the "hours" resource text. A negative value means unset and gives "".
        /// </summary>
        public string get_time_string(int hw)
        {
            if (hw < 0)
            {
                return "";
            }
            else 
            {
                int hours = hw / 4;
                int minutes = (hw % 4) * 15;
                // save_data_grid parses this text by splitting at ':', so a value round-trips only
                // when the "hours" resource text is a colon.
                return hours.ToString() + rm.GetString("hours") + minutes.ToString();
            }
        }

        /// <summary>
        /// Choices for the work hours combo: a blank entry, then 0 to 64 quarter hours, which is
        /// 0:0 up to 16:0 with a colon separator, 66 entries in all.
        /// </summary>
        public StringCollection make_work_hours(ResourceManager rm)
        {
            StringCollection sc = new StringCollection();
            sc.Add("");
            for (int i = 0; i <= 64; i++)
            {
                string a_string = get_time_string(i);
                sc.Add(a_string);
            }
            return sc;
        }

        /// <summary>
        /// Choices for the count combo: a blank entry followed by "1" to "8".
        /// </summary>
        public StringCollection make_count(ResourceManager rm)
        {
            StringCollection sc = new StringCollection();
            sc.Add("");
            for (int i = 1; i <= 8; i++)
            {
                string a_string = i.ToString();
                sc.Add(a_string);
            }
            return sc;
        }

        /// <summary>
        /// Must be called once after construction. Calling it again would subscribe the grid
        /// handlers a second time.
        /// </summary>
        public void set_datagridview_from_singleA(singleA SingleA_, ResourceManager rm_, Form7 form7_)
        {
            rm = rm_;
            SingleA = SingleA_;
            form7 = form7_;

            gridControlEx1.set_rm(rm);
            gridControlEx1.rowinsertHandler += row_insert;
            gridControlEx1.rowaddHandler += row_add;
            gridControlEx1.columninsertHandler += column_insert;
            gridControlEx1.make_zebla_Handler += make_zebla_handler;

            button1.Text= rm.GetString("set");
            // Only button1 is labeled and shown, but all three buttons run the same save.
            button2.Hide();
            button3.Hide();


            phase_cnt = SingleA.get_phases().get_phases_per_day();
            List<string> sc1 = SingleA.get_phases().get_active_phase_defs();
            StringCollection sc3 = SingleA.get_active_task_collections(true);
            phase_objects po1 = SingleA.get_phase_objects();

            // Works on a deep copy, so abandoned grid edits never touch the singleA's objects.
            list = po1.get_members_deep_copy();

            // Data rows are 2 to RowCount. The extra row beyond list.Count covers header row 1,
            // with row 0 as the other header.
            gridControlEx1.RowCount = list.Count+1;
            gridControlEx1.ColCount = default_cols + phase_cnt-1;

            gridControlEx1.Rows.HeaderCount = 1;
            gridControlEx1[0, 0].Text = "No.";
            gridControlEx1[0, 1].Text = rm.GetString("enable");
            gridControlEx1[0, 2].Text = rm.GetString("phaseobjectname");
            gridControlEx1[0, 3].Text = rm.GetString("color");
            
            gridControlEx1[0, 4].Text = rm.GetString("label");
            gridControlEx1[0, 5].Text = rm.GetString("counts");
            gridControlEx1[0, 6].Text = rm.GetString("workhours");
            
            gridControlEx1.ColWidths[1] = 50;
            gridControlEx1.ColWidths[2] = 140;
            gridControlEx1.ColWidths[3] = 120;
	        
            gridControlEx1.ColWidths[4] = 50;
            gridControlEx1.ColWidths[5] = 50;
            gridControlEx1.ColWidths[6] = 120;

            // Each of the seven fixed columns merges header rows 0 and 1 into one cell. The phase
            // columns keep row 1 separate for the per-phase names.
            gridControlEx1.Model.CoveredRanges.Add(GridRangeInfo.Cells(0, 0, 1, 0));
            gridControlEx1.Model.CoveredRanges.Add(GridRangeInfo.Cells(0, 1, 1, 1));
            gridControlEx1.Model.CoveredRanges.Add(GridRangeInfo.Cells(0, 2, 1, 2));
            gridControlEx1.Model.CoveredRanges.Add(GridRangeInfo.Cells(0, 3, 1, 3));
            gridControlEx1.Model.CoveredRanges.Add(GridRangeInfo.Cells(0, 4, 1, 4));
            gridControlEx1.Model.CoveredRanges.Add(GridRangeInfo.Cells(0, 5, 1, 5));
            gridControlEx1.Model.CoveredRanges.Add(GridRangeInfo.Cells(0, 6, 1, 6));


            // Keeps the number, enable and name columns and both header rows in view while
            // scrolling.
            gridControlEx1.Cols.FrozenCount = 3;
            gridControlEx1.Rows.FrozenCount = 2;


            // Row 0 spans one block of phase_cnt columns as "Day", and the next block of phase_cnt
            // columns as "Day+1"; row 1 of each block repeats the phase names from sc1.
            gridControlEx1.Model.CoveredRanges.Add(GridRangeInfo.Cells(0, 7, 0, 7 + phase_cnt - 1));
            gridControlEx1.Model.CoveredRanges.Add(GridRangeInfo.Cells(0, 7 + phase_cnt, 0, 7 + phase_cnt + phase_cnt - 1));
            gridControlEx1[0, 7].Text = "Day";
            gridControlEx1[0, 7 + phase_cnt].Text = "Day+1";

            for (int i = 0; i < phase_cnt; i++)
            {
	            gridControlEx1.ColWidths[7 + i] = 100;
                gridControlEx1[1, 7 + i].Text = sc1[i];
            }
            for (int i = 0; i < phase_cnt; i++)
            {
                gridControlEx1.ColWidths[7 + phase_cnt + i] = 100;
                gridControlEx1[1, 7 + phase_cnt + i].Text = sc1[i];
            }

            // SGW.Load runs after the widths above are set, so any widths it applies take effect
            // last. Save() stores them under the same "phase_objects" key.
            SGW = new SaveGridControlWidth("phase_objects", gridControlEx1, 100,
                50, 50, 140, 120, 50, 120, 120, 120, 120, 120, 120, 120);
            SGW.Load();

            gridControlEx1.CommandStack.Enabled = true;
            gridControlEx1.TableStyle.HorizontalAlignment = GridHorizontalAlignment.Center;

            //Draw grid data
            for (int i = 2; i <= gridControlEx1.RowCount; i++)
            {
                phase_object so = list[i-2];
                draw_format(so, i, sc3);
     
            }

            make_zebla();
            // Clearing both stacks after the initial drawing keeps the user from undoing the
            // loaded data.
            gridControlEx1.CommandStack.UndoStack.Clear();
            gridControlEx1.CommandStack.RedoStack.Clear();
            
        }

        /// <summary>
        /// Appends two columns after the last one, merges their row 0 cells and labels row 1 with
        /// the label and color texts.
        /// </summary>
        private void column_insert(object sender, EventArgs e)
        {
            int nn = gridControlEx1.ColCount + 1;
            gridControlEx1.Cols.InsertRange(nn, 2);
            gridControlEx1.ColWidths[nn] = 100;
            gridControlEx1.ColWidths[nn + 1] = 100;

            gridControlEx1.Model.CoveredRanges.Add(GridRangeInfo.Cells(0, nn, 0, nn + 1));

            gridControlEx1[1, nn].Text = rm.GetString("label");
            gridControlEx1[1, nn + 1].Text = rm.GetString("color");

            for (int i = 2; i <= gridControlEx1.RowCount; i++)
            {
                // This changes column 8 to a color editor in every data row, whatever nn was.
                gridControlEx1[i, 8].CellType = GridCellTypeName.ColorEdit;
            }
            make_zebla();
        }

        /// <summary>
        /// Even rows become light yellow and odd rows white. Column 0 is skipped, so a red error
        /// mark left by check_data_gridview stays.
        /// </summary>
        private void make_zebla(int i)
        {
            for (int k = 1; k <= gridControlEx1.ColCount; k++)
            {
                if (i % 2 == 0)
                {
                    gridControlEx1[i, k].BackColor = Color.LightYellow;
                }
                else
                {
                    gridControlEx1[i, k].BackColor = Color.White;
                }
            }
        }

        /// <summary>
        /// Stops at the first problem: it colors that row's number cell red, shows a message
        /// numbered i - 1 (grid row 2 shows as "(1)") and returns false. Only enabled rows are
        /// checked.
        /// </summary>
        public bool check_data_gridview()
        {
            int nn = SingleA.get_phases().get_phases_per_day();
            int cc = gridControlEx1.ColCount;

            // Rejects the grid when its column count no longer matches the singleA's phases per
            // day, for example after column_insert added columns.
            if (cc != nn+7-1)
            {
                System.Windows.Forms.MessageBox.Show("Column count does not match phases per day\n");
                return false;
            }

            StringCollection sc_task = SingleA.get_active_task_collections(true);
            StringCollection sc_shift = SingleA.get_active_shift_collections(false);
            StringCollection sc_phase_object = new StringCollection();

            for (int i = 2; i <= gridControlEx1.RowCount; i++)
            {
                if (string.Compare(gridControlEx1[i, 1].Text.RemoveWhitespace(), "True") == 0 ||
                    string.Compare(gridControlEx1[i, 1].Text.RemoveWhitespace(), "true") == 0)
                {
                    string name = gridControlEx1[i, 2].Text.RemoveWhitespace();
                    if (name == "")
                    {
                        gridControlEx1[i, 0].BackColor = Color.Red;
                        System.Windows.Forms.MessageBox.Show("(" + (i - 1).ToString() + ")" + rm.GetString("variable_name_specified"));
                        return false;
                    }
                    // Names are compared only against enabled rows above this one, so a disabled
                    // row may share a name.
                    if (sc_phase_object.Contains(name))
                    {
                        gridControlEx1[i, 0].BackColor = Color.Red;
                        System.Windows.Forms.MessageBox.Show("(" + (i - 1).ToString() + ") " + name + " " + rm.GetString("duplicatephaseobjectname"));
                        return false;
                    }
                    // A name that is also a shift name is rejected as well.
                    if (sc_shift.Contains(name))
                    {
                        gridControlEx1[i, 0].BackColor = Color.Red;
                        System.Windows.Forms.MessageBox.Show("(" + (i - 1).ToString() + ") " + name + " " + rm.GetString("duplicatedshiftname"));
                        return false;
                    }
                    sc_phase_object.Add(name);
                    bool contain = false;
                    // Each non-blank task cell must name an active task, and at least one cell
                    // must be filled in.
                    for (int j = 7; j < 7 + nn; j++)
                    {
                        string task = gridControlEx1[i, j].Text.RemoveWhitespace();
                        if (task != "")
                        {
                            if (sc_task.Contains(task))
                            {
                                contain = true;
                            }
                            else if (task.Length >= 1)
                            {
                                gridControlEx1[i, 0].BackColor = Color.Red;
                                System.Windows.Forms.MessageBox.Show("(" + (i - 1).ToString() + ") " + task + " " + rm.GetString("illegal_task_name"));
                                return false;
                            }
                        }
                    }
                    if (!contain)
                    {
                        string mm = "(" + (i - 1).ToString() + ")" + rm.GetString("atleastonetaskspecified");
                        gridControlEx1[i, 0].BackColor = Color.Red;
                        System.Windows.Forms.MessageBox.Show(mm);
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Saves nothing unless validation passes. It then rebuilds list from every data row,
        /// including disabled ones.
        /// </summary>
        private void save_data_grid()
        {
            if (check_data_gridview() == false)
            { 
                return;
            }

            list=new List<phase_object>();

            // Row 0's color is the normal header color; copying it to column 0 clears red marks
            // left by earlier failed checks.
            Color OK_back_color = gridControlEx1[0,0].BackColor;
            for (int i = 2; i <= gridControlEx1.RowCount; i++)
            {
                gridControlEx1[i, 0].BackColor = OK_back_color;
                
                string use_txt = gridControlEx1[i, 1].Text.RemoveWhitespace();
                bool use = (use_txt == "True" || use_txt == "true") ? true : false;

                string name = gridControlEx1[i, 2].Text.RemoveWhitespace();
                string color = gridControlEx1[i, 3].Text.RemoveWhitespace();
                string label = gridControlEx1[i, 4].Text.RemoveWhitespace();

                string cnt = gridControlEx1[i, 5].Text.RemoveWhitespace();
                string wkh = gridControlEx1[i, 6].Text.RemoveWhitespace();

                int work_hours = -1;
                int cnt_int = 0;
                if (cnt != "")
                {
                    try
                    {
                        // A count that fails to parse silently stays 0.
                        cnt_int = int.Parse(cnt);
                    }
                    catch
                    {

                    }
                }


                if (wkh != "")
                {
                    // "2:30" gives 2 * 4 + 30 / 15 = 10 quarter hours. Without a colon, cc is -1
                    // and Substring throws, so work_hours stays -1 (unset).
                    int cc = wkh.IndexOf(':');
                    try
                    {
                        int minutes = int.Parse(wkh.Substring(cc + 1));
                        work_hours = ((int.Parse(wkh.Substring(0, cc)) * 4) + (minutes / 15));
                    }
                    catch
                    {

                    }
                }

                // Keeps exactly phase_cnt task strings, blanks included, so task positions still
                // match phase positions.
                List<string> lk = new List<string>();
                for (int j = 7; j < 7 + phase_cnt; j++)
                {
                    string cell = gridControlEx1[i, j].Text.RemoveWhitespace();
                    lk.Add(cell);
                }

                phase_object so = new phase_object(use, name, color, label, lk, 1);
                so.work_hours = work_hours;
                so.num_cnt = cnt_int;
                list.Add(so);
            }
            // The singleA is updated first, so Form7's update_reference sees the new members.
            SingleA.get_phase_objects().set_members(SingleA, list);
            form7.update_reference(ChangedSource.PhaseObjectChange);
        }

        /// <summary>
        /// Recolors data rows 2 to RowCount; header rows 0 and 1 are not touched.
        /// </summary>
        public void make_zebla()
        {
            for (int i = 2; i <= gridControlEx1.RowCount; i++)
            {
                make_zebla(i);
            }
        }



        /// <summary>
        /// SGW is created in set_datagridview_from_singleA, so this must not run before that call.
        /// </summary>
        public void Save()
        {
            SGW.Save();
        }

        /// <summary>
        /// All three button handlers run the same validated save.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            save_data_grid();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            save_data_grid();
        }



        private void button3_Click(object sender, EventArgs e)
        {
            save_data_grid();
        }
    }
}
