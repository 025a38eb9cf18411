/*
 * Shows shift definitions in an editable grid with two header rows. The user can add rows and
 * pairs of extra label/color columns, and the button writes the edited rows back.
 * set_datagridview_from_singleA must run first: it stores the resource manager, the data source
 * and the owning form, hooks the grid's row, column and striping events, builds the header layout
 * and fills the rows from index 2 down through draw_format. Until a save, edits live only in the
 * grid; save_data_grid validates through check_data_gridview, rebuilds the list from the grid
 * rows, hands it to the data source and then asks the form to refresh. make_zebla restripes the
 * data rows after each structural change or cell move.
 */
using System;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using ExtensionMethods;

namespace WindowsFormsApplication1
{
    public partial class shift_def : UserControl
    {
        /// <summary>
        /// Set by set_datagridview_from_singleA. It supplies header captions, messages and the text
        /// that get_time_string puts between hours and minutes, so those calls need it set first.
        /// </summary>
        private System.Resources.ResourceManager rm;
        private singleA SingleA;
        private Form3 form3;
        /// <summary>
        /// Shift rows last loaded or saved. The get_active_* methods read this list, so grid edits
        /// show up there only after a successful save_data_grid.
        /// </summary>
        private List<shift_object> list = new List<shift_object>();
        /// <summary>
        /// Number of extra label/color column pairs after the fixed columns. Pair j sits in column
        /// default_cols + 1 + 2j (label) and the next one (color), so j = 0 gives columns 8 and 9.
        /// </summary>
        private int another_labels_size;
        /// <summary>
        /// Fixed columns 1 to 7 hold enabled, name, color, label, count, work hours and automatic
        /// schedule; column 0 is the row header.
        /// </summary>
        private const int default_cols = 7;
        /// <summary>
        /// Created in set_datagridview_from_singleA, so Save must come after that call.
        /// </summary>
        private SaveGridControlWidth SGW;
        public shift_def()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Names of shifts whose use flag is set, in list order, taken from the last loaded or
        /// saved list rather than the grid.
        /// </summary>
        public List<string> get_active_shift_defs()
        {
            List<string> str = new List<string>();
            foreach (shift_object now in list)
            {
                if (now.use)
                {
                    str.Add(now.def_name);
                }
            }
            return str;
        }
        public List<shift_object> get_active_shift_object()
        {
            List<shift_object> res = new List<shift_object>();
            foreach (shift_object now in list)
            {
                if (now.use)
                {
                    res.Add(now);
                }
            }
            return res;
        }
        /// <summary>
        /// Converts a count of quarter hours to text with hours = hw / 4 and minutes = (hw % 4) *
        /// 15. For example, 10 gives 2, the "hours" resource text, then 30, while 8 gives minutes
        /// "0", not "00". Negative values mean an unset duration and give an empty string.
        /// </summary>
        public string get_time_string(int hw)
        {
            if (hw<0)
            {
                return "";
            }
            int hour = hw / 4;
            int mod = hw % 4;
            return hour.ToString() + rm.GetString("hours") + (mod * 15).ToString();
        }
        /// <summary>
        /// Builds the work hours combo list: an empty first entry for no value, then 65 entries for
        /// 0 through 64 quarter hours (0 to 16 hours). The text comes from get_time_string, which
        /// reads the rm field, not this parameter.
        /// </summary>
        public StringCollection make_work_hours(System.Resources.ResourceManager rm)
        {
            StringCollection res = new StringCollection();
            res.Add("");
            for (int i = 0; i <= 4 * 16; i++)
            {
                string now = get_time_string(i);
                res.Add(now);
            }
            return res;
        }
        /// <summary>
        /// Count combo list: an empty entry, which save_data_grid reads back as 0, then "1" to "8".
        /// </summary>
        public StringCollection make_count(System.Resources.ResourceManager rm)
        {
            StringCollection res = new StringCollection();
            res.Add("");
            for (int i = 1; i <= 8; i++)
            {
                string now = i.ToString();
                res.Add(now);
            }
            return res;
        }
        /// <summary>
        /// Sets cell types and values for grid row i from one shift, rebuilding both combo lists
        /// for each row. Checkbox cells take "true"/"false" strings, but values are written as
        /// "True"/"False"; check_data_gridview and save_data_grid accept both cases.
        /// </summary>
        void draw_format(shift_object so, int i)
        {
            StringCollection work_hour_str_list = make_work_hours(rm);
            StringCollection counts = make_count(rm);
            gridControlEx1[i, 1].CellType = GridCellTypeName.CheckBox;
            gridControlEx1[i, 1].CheckBoxOptions = new GridCheckBoxCellInfo("true", "false", "", true);
            gridControlEx1[i, 7].CellType = GridCellTypeName.CheckBox;
            gridControlEx1[i, 7].CheckBoxOptions = new GridCheckBoxCellInfo("true", "false", "", true);
            gridControlEx1[i, 3].CellType = GridCellTypeName.ColorEdit;
            gridControlEx1[i, 5].CellType = GridCellTypeName.ComboBox;
            gridControlEx1[i, 5].ChoiceList = counts;
            gridControlEx1[i, 6].CellType = GridCellTypeName.ComboBox;
            gridControlEx1[i, 6].ChoiceList = work_hour_str_list;
            // Every extra color cell gets the color editor, but values are written only where the
            // shift has that many labels or colors, so shorter lists leave the remaining cells
            // empty.
            for (int j = 0; j < another_labels_size; j++)
            {
                gridControlEx1[i, default_cols + 1 + j * 2 + 1].CellType = GridCellTypeName.ColorEdit;
                if (j < so.another_colors.Count)
                {
                    gridControlEx1[i, default_cols + 1 + j * 2 + 1].CellValue = so.another_colors[j];
                }
                if (j < so.another_labels.Count)
                {
                    gridControlEx1[i, default_cols + 1 + j * 2].CellValue = so.another_labels[j];
                }

            }
            gridControlEx1[i, 1].CellValue = so.use ? "True" : "False";
            gridControlEx1[i, 2].CellValue = so.def_name;
            gridControlEx1[i, 3].CellValue = so.color;
            gridControlEx1[i, 4].CellValue = so.label;
            // A count of 0 and a negative work hours value both display as blank, matching the
            // empty first combo entry.
            gridControlEx1[i, 5].CellValue = so.num_cnt == 0 ? "" : so.num_cnt.ToString();
            gridControlEx1[i, 6].CellValue = get_time_string(so.work_hours);
            gridControlEx1[i, 7].CellValue = so.auto_schedule ? "True" : "False";
        }

        /// <summary>
        /// Inserts one blank, formatted row at the current cell's row and pushes that row down. The
        /// new row is not added to list, since save_data_grid rebuilds list from the grid.
        /// </summary>
        void row_insert(object sender, EventArgs e)
        {
            int current_row_index = gridControlEx1.CurrentCell.RowIndex;
            if (current_row_index >= 1)
            {
                gridControlEx1.Rows.InsertRange(current_row_index, 1);
                draw_format(new shift_object(), current_row_index);
            }
            make_zebla();
        }

        /// <summary>
        /// The index is one past the last row, so the new blank row is appended at the end.
        /// </summary>
        void row_add(object sender, EventArgs e)
        {
            int current_row_index = gridControlEx1.RowCount + 1;
            if (current_row_index >= 1)
            {
                gridControlEx1.Rows.InsertRange(current_row_index, 1);
                draw_format(new shift_object(), current_row_index);
            }
            make_zebla();
        }

        /// <summary>
        /// Appends two columns at the end as a new extra label/color pair and recomputes the pair
        /// count from ColCount. With 7 fixed columns and ColCount 9 after the insert, the size
        /// becomes (9 - 7) / 2 = 1.
        /// </summary>
        void column_insert(object sender, EventArgs e)
        {
            int current_col_index = gridControlEx1.ColCount + 1;
            gridControlEx1.Cols.InsertRange(current_col_index, 2);
            another_labels_size = ((gridControlEx1.ColCount - default_cols) / 2);
            gridControlEx1.ColWidths[current_col_index] = 100;
            gridControlEx1[0, current_col_index].Text = rm.GetString("anothername") + another_labels_size.ToString();
            gridControlEx1.ColWidths[current_col_index + 1] = 100;
            // The row 0 caption spans both new columns, while row 1 names them label and color,
            // matching the layout built in set_datagridview_from_singleA.
            gridControlEx1.CoveredRanges.Add(GridRangeInfo.Cells(0, current_col_index, 0, current_col_index + 1));
            gridControlEx1[1, current_col_index].Text = rm.GetString("label");
            gridControlEx1[1, current_col_index + 1].Text = rm.GetString("color");
            for (int i = 2; i <= gridControlEx1.RowCount; i++)
            {
                // default_cols + (size - 1) * 2 + 2 is the new color column: for size 1 it is 9,
                // which is current_col_index + 1.
                gridControlEx1[i, default_cols + (another_labels_size - 1) * 2 + 2].CellType = GridCellTypeName.ColorEdit;
            }
            make_zebla();
        }

        void make_zebla_handler(Object sender, EventArgs e)
        {
            make_zebla();
        }
        /// <summary>
        /// Must be called before the control is used, since rm, SingleA, form3 and SGW stay null
        /// until it runs.
        /// </summary>
        public void set_datagridview_from_singleA(singleA SingleA_, System.Resources.ResourceManager rm_, Form3 form3_)
        {
            rm = rm_;
            SingleA = SingleA_;
            form3 = form3_;
            gridControlEx1.set_rm(rm);
            gridControlEx1.rowinsertHandler += row_insert;
            gridControlEx1.rowaddHandler += row_add;
            gridControlEx1.columninsertHandler += column_insert;
            gridControlEx1.make_zebla_Handler += make_zebla_handler;
            button1.Text = rm.GetString("set");
            shift_objects so = SingleA.get_shift_objects();
            another_labels_size = so.get_max_another_labels_size();
            // The grid is filled from this list, and nothing goes back to the data source until
            // save_data_grid calls set_members.
            list = so.get_members_deep_copy();
            // Data rows start at index 2, under the two header rows. RowCount = list.Count + 1
            // therefore gives rows 2 to list.Count + 1, one per shift, and list[i - 2] in the fill
            // loop below maps each row back.
            gridControlEx1.RowCount = list.Count + 1;
            gridControlEx1.ColCount = default_cols + (int)another_labels_size * 2;
            gridControlEx1.Rows.HeaderCount = 1;
            gridControlEx1[0, 0].Text = "No.";
            gridControlEx1[0, 1].Text = rm.GetString("enable");
            gridControlEx1[0, 2].Text = rm.GetString("shiftname");
            gridControlEx1[0, 3].Text = rm.GetString("color");
            gridControlEx1[0, 4].Text = rm.GetString("label");
            gridControlEx1[0, 5].Text = rm.GetString("counts");
            gridControlEx1[0, 7].Text = rm.GetString("automaticshift");
            gridControlEx1[0, 6].Text = rm.GetString("workhours");
            gridControlEx1.ColWidths[1] = 50;
            gridControlEx1.ColWidths[2] = 140;
            gridControlEx1.ColWidths[3] = 120;
            gridControlEx1.ColWidths[4] = 50;
            gridControlEx1.ColWidths[5] = 120;
            gridControlEx1.ColWidths[6] = 120;
            gridControlEx1.ColWidths[7] = 120;
            // Captions of the fixed columns span header rows 0 and 1; only the extra pairs use row
            // 1, for their label and color sub-captions.
            gridControlEx1.CoveredRanges.Add(GridRangeInfo.Cells(0, 0, 1, 0));
            gridControlEx1.CoveredRanges.Add(GridRangeInfo.Cells(0, 1, 1, 1));
            gridControlEx1.CoveredRanges.Add(GridRangeInfo.Cells(0, 2, 1, 2));
            gridControlEx1.CoveredRanges.Add(GridRangeInfo.Cells(0, 3, 1, 3));
            gridControlEx1.CoveredRanges.Add(GridRangeInfo.Cells(0, 4, 1, 4));
            gridControlEx1.CoveredRanges.Add(GridRangeInfo.Cells(0, 5, 1, 5));
            gridControlEx1.CoveredRanges.Add(GridRangeInfo.Cells(0, 6, 1, 6));
            gridControlEx1.CoveredRanges.Add(GridRangeInfo.Cells(0, 7, 1, 7));
            gridControlEx1.Cols.FrozenCount = 3;
            gridControlEx1.Rows.FrozenCount = 1;
            for (int i = 0; i < another_labels_size; i++)
            {
                gridControlEx1.ColWidths[default_cols + 1 + i * 2] = 100;
                gridControlEx1[0, default_cols + 1 + i * 2].Text = rm.GetString("anothername") + (i + 1).ToString();
            }
            for (int i = 0; i < another_labels_size; i++)
            {
                gridControlEx1.ColWidths[default_cols + 1 + i * 2 + 1] = 100;
                gridControlEx1.CoveredRanges.Add(GridRangeInfo.Cells(0, default_cols + 1 + i * 2, 0, default_cols + 1 + i * 2 + 1));
                gridControlEx1[1, default_cols + 1 + i * 2].Text = rm.GetString("label");
                gridControlEx1[1, default_cols + 1 + i * 2 + 1].Text = rm.GetString("color");
            }
            // The default widths passed here go to SaveGridControlWidth. Load runs after the
            // ColWidths assignments above, so any widths it applies take their place.
            SGW = new SaveGridControlWidth("shit_def", gridControlEx1,
                100,
                50, 50, 140, 120, 50, 120, 120, 120);
            SGW.Load();
            gridControlEx1.CommandStack.Enabled = true;
            gridControlEx1.TableStyle.HorizontalAlignment = GridHorizontalAlignment.Center;
            for (int i = 2; i <= gridControlEx1.RowCount; i++)
            {
                draw_format(list[i - 2], i);
            }
            make_zebla();
            // Clearing both stacks after the fill keeps the user from undoing the initial
            // population and formatting.
            gridControlEx1.CommandStack.UndoStack.Clear();
            gridControlEx1.CommandStack.RedoStack.Clear();
        }
        private void gridControlEx1_CellClick(object sender, GridCellClickEventArgs e)
        {
        }
        /// <summary>
        /// Validates only rows whose enabled checkbox is set and stops at the first problem: the
        /// row header turns red, a message with the 1-based row number (i - 1) is shown and false
        /// is returned. With all whitespace removed, the name must be non-empty, unique among the
        /// enabled rows checked so far and distinct from every phase and phase aggregate name. A
        /// label cell that has a value must not be blank.
        /// </summary>
        private bool check_data_gridview()
        {
            // Color of the top-left header cell, used to clear a red mark left by an earlier
            // failed check.
            Color default_color = gridControlEx1[0, 0].BackColor;
            SortedSet<string> ss = new SortedSet<string>();
            StringCollection sp = SingleA.get_phase_and_phase_aggregate_collection();
            for (int i = 2; i <= gridControlEx1.RowCount + 1; i++)
            {
                if (gridControlEx1[i, 1].Text == "true" || gridControlEx1[i, 1].Text == "True")
                {
                    // A name cell whose value is null skips the name checks.
                    if (gridControlEx1[i, 2].CellValue != null)
                    {
                        string sn = gridControlEx1[i, 2].Text.RemoveWhitespace();
                        if (sn == "")
                        {
                            gridControlEx1[i, 0].BackColor = System.Drawing.Color.Red;
                            MessageBox.Show("(" + (i - 1).ToString() + ")" + rm.GetString("name_sb_set"));
                            return false;
                        }
                        if (ss.Contains(sn))
                        {
                            gridControlEx1[i, 0].BackColor = System.Drawing.Color.Red;
                            MessageBox.Show("(" + (i - 1).ToString() + ")" + sn + ":" + rm.GetString("duplicatedshiftname"));
                            return false;
                        }
                        if (sp.Contains(sn))
                        {
                            gridControlEx1[i, 0].BackColor = System.Drawing.Color.Red;
                            MessageBox.Show("(" + (i - 1).ToString() + ")" + sn + ":" + rm.GetString("duplicatephaseobjectname"));
                            return false;
                        }
                        ss.Add(sn);

                    }
                    if (gridControlEx1[i, 4].CellValue != null)
                    {
                        string label_s = gridControlEx1[i, 4].Text.RemoveWhitespace();
                        if (label_s == "")
                        {
                            gridControlEx1[i, 0].BackColor = System.Drawing.Color.Red;
                            MessageBox.Show("(" + (i - 1).ToString() + ")" + rm.GetString("label_sb_set"));
                            return false;

                        }
                    }
                }
                // Reached for disabled rows too, so each row that passes has its header color
                // reset.
                gridControlEx1[i, 0].BackColor = default_color;
            }
            return true;
        }
        /// <summary>
        /// Does nothing when validation fails. Otherwise it replaces list with one shift per data
        /// row, enabled or not, passes the list to the data source and asks form3 to refresh.
        /// </summary>
        private void save_data_grid()
        {
            if (!check_data_gridview())
            {
                return;
            }
            list = new List<shift_object>();
            for (int i = 2; i <= gridControlEx1.RowCount; i++)
            {
                string s_use = gridControlEx1[i, 1].Text.RemoveWhitespace();
                bool b_use = s_use=="True"||s_use=="true";
                string sn = gridControlEx1[i, 2].Text.RemoveWhitespace();
                string color = gridControlEx1[i, 3].Text.RemoveWhitespace();
                string label = gridControlEx1[i, 4].Text.RemoveWhitespace();
                string count = gridControlEx1[i, 5].Text.RemoveWhitespace();
                string wrh = gridControlEx1[i, 6].Text.RemoveWhitespace();
                string auto = gridControlEx1[i, 7].Text.RemoveWhitespace();
                bool b_auto = auto == "True"||auto=="true";
                // Work hours text of the form hours:minutes is split at the first ':' and turned
                // back into quarter hours, so "2:30" gives 2 * 4 + 30 / 15 = 10. Minutes are cut
                // down to whole quarters, so "2:40" also gives 10. A blank cell, or text that
                // fails to parse, leaves -1.
                int work_hours = -1;
                if (wrh!="")
                {
                    int index_wrh = wrh.IndexOf(':');
                    try
                    {
                        int num_mins = int.Parse(wrh.Substring(index_wrh+1));
                        work_hours = int.Parse(wrh.Substring(0, index_wrh)) * 4 + num_mins / 15;
                    }
                    catch
                    {

                    }
                }
                // A blank or unparsable count becomes 0, the same as the blank combo entry.
                int num_cnt = 0;
                if (count != "")
                {
                    try
                    {
                        num_cnt = int.Parse(count);
                    }
                    catch
                    {

                    }
                }
                List<string> n = new List<string>();
                List<string> c = new List<string>();
                // Reads one label and one color per extra column pair, so every saved shift gets
                // lists of length another_labels_size, with blank cells stored as empty strings.
                for (int j = 0; j < another_labels_size; j++)
                {
                    n.Add(gridControlEx1[i, default_cols + 1 + j * 2].Text.RemoveWhitespace());
                    c.Add(gridControlEx1[i, default_cols + 1 + j * 2 + 1].Text.RemoveWhitespace());
                }
                shift_object s = new shift_object(b_use, sn, color, label);
                s.work_hours = work_hours;
                s.num_cnt = num_cnt;
                s.another_labels = n;
                s.another_colors = c;
                s.auto_schedule = b_auto;
                list.Add(s);
            }
            // The data source gets the new list before form3.update_reference runs.
            SingleA.get_shift_objects().set_members(SingleA, list);
            form3.update_reference();
        }
        private void button1_Click(object sender, EventArgs e)
        {
            save_data_grid();
        }
        private void gridControlEx1_MouseUp(object sender, MouseEventArgs e)
        {
        }
        /// <summary>
        /// Stripes one data row across columns 1 to ColCount: even rows light yellow and odd rows
        /// white, so row 2 is yellow and row 3 white. Column 0 is left alone, so red marks from
        /// check_data_gridview survive restriping.
        /// </summary>
        public void make_zebla(int i)
        {
            bool read_only = false;
            for (int j = 1; j <= gridControlEx1.ColCount; j++)
            {
                if (j > 6)
                {
                    if (read_only)
                    {
                        gridControlEx1[i, j].BackColor = System.Drawing.Color.FromArgb(228, System.Drawing.Color.Black);
                    }
                    else if (i % 2 == 0)
                    {
                        gridControlEx1[i, j].BackColor = System.Drawing.Color.LightYellow;
                    }
                    else
                    {
                        gridControlEx1[i, j].BackColor = System.Drawing.Color.White;
                    }
                }
                else
                {
                    if (i % 2 == 0)
                    {
                        gridControlEx1[i, j].BackColor = System.Drawing.Color.LightYellow;
                    }
                    else
                    {
                        gridControlEx1[i, j].BackColor = System.Drawing.Color.White;
                    }
                }
            }
        }
        /// <summary>
        /// Restripes every data row from 2 to RowCount. It runs after row and column inserts, on
        /// each current cell change and through the grid's striping event.
        /// </summary>
        public void make_zebla()
        {
            for (int i = 2; i <= gridControlEx1.RowCount; i++)
            {
                make_zebla(i);
            }
        }

        private void gridControlEx1_CheckBoxClick(object sender, GridCellClickEventArgs e)
        {
        }

        private void gridControlEx1_CurrentCellChanged(object sender, EventArgs e)
        {
            make_zebla();
        }
        /// <summary>
        /// Persists column widths through SGW, which exists only after
        /// set_datagridview_from_singleA has run.
        /// </summary>
        public void Save()
        {
            SGW.Save();
        }
    }

}
