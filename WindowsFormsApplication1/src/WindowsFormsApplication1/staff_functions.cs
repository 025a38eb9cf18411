/*
 * Shows the staff list in an editable grid and writes it back to the shared `singleA` data.
 * `set_datagridview_from_singleA` must run first: it stores the resource manager, data source and
 * `Form4`, and takes a deep copy of the members into `list`. It then draws header rows 0–1 and one
 * data row per member from row 2 onward. Edits stay in the grid until `button1` runs
 * `save_data_grid`, which validates, rebuilds `list`, stores it and notifies `form4`.
 * `update_reference` redraws the property columns when group properties change, and
 * `set_staff_shifts`/`set_staff_tasks` patch `list` by index and store it again.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using Syncfusion.Windows.Forms.Grid;
using System.Drawing;
using System.Resources;
using System.Collections.Specialized;
using ExtensionMethods;

namespace WindowsFormsApplication1
{
    public partial class staff : UserControl
    {
        /// <summary>
        /// Source of every localized caption and message; it is null until
        /// `set_datagridview_from_singleA` runs.
        /// </summary>
        ResourceManager rm;
        singleA SingleA;
        /// <summary>
        /// Working copy of the staff members, indexed so that `list[k]` matches grid row `k + 2`;
        /// `check_data_gridview` replaces it when the grid validates.
        /// </summary>
        List<staff_property> list = new List<staff_property>();
        /// <summary>
        /// Saves and restores column widths under the key "staff"; it is created lazily by
        /// whichever method needs it first.
        /// </summary>
        SaveGridControlWidth SGW = null;
        Form4 form4;
        /// <summary>
        /// Column 0 (row number), enable, name and comment; the grid's ColCount excludes column 0,
        /// so ColCount = property count + 3.
        /// </summary>
        const int default_cols = 4;

        public staff()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Colours row `i` across columns 1..ColCount, light yellow for even rows and white for odd
        /// rows; column 0 is left alone.
        /// </summary>
        private void make_zebla(int i)
        {
            for (int j = 1; j <= gridControlEx1.ColCount; j++)
            {
                if (i % 2 == 0)
                {
                    gridControlEx1[i, j].BackColor = Color.LightYellow;
                }
                else
                {
                    gridControlEx1[i, j].BackColor = Color.White;
                }
            }
        }
        /// <summary>
        /// Returns a new list holding the same `staff_property` objects, so callers can add or
        /// remove entries without touching `list`, but changes to an element are shared.
        /// </summary>
        public List<staff_property> get_staff_properties()
        {
            List<staff_property> list_ = new List<staff_property>();
            foreach (staff_property sp in list)
            {
                list_.Add(sp);
            }
            return list_;
        }

        /// <summary>
        /// Writes one member into row `i`: checkbox, name, comment, then one combo box per active
        /// group property starting at column 4.
        /// </summary>
        private void draw_format(staff_property sp, int i, List<group_property> active_properties)
        {
            gridControlEx1[i, 1].CellType = GridCellTypeName.CheckBox;
            gridControlEx1[i, 1].CheckBoxOptions = new GridCheckBoxCellInfo("true", "false", "", true);
            // Stored capitalised; `check_data_gridview` accepts both "True" and "true".
            gridControlEx1[i, 1].CellValue = sp.use ? "True" : "False";
            gridControlEx1[i, 2].CellValue = sp.def_name;
            gridControlEx1[i, 3].CellValue = sp.get_comment();

            for (int j = 0; j < active_properties.Count; j++)
            {
                StringCollection sc = active_properties[j].get_string_collection();
                gridControlEx1[i, 4 + j].CellType = GridCellTypeName.ComboBox;
                gridControlEx1[i, 4 + j].ChoiceList = sc;
                // The value is matched by the column's header text, not by position, so a member
                // whose dictionary lacks that property gets an empty cell.
                string str = gridControlEx1[0, j + 4].Text;
                if (sp.properties.ContainsKey(str))
                {
                    gridControlEx1[i, j + 4].CellValue = sp.properties[str];
                }
                else
                {
                    gridControlEx1[i, j + 4].CellValue = "";
                }
            }

        }

        /// <summary>
        /// Inserts one blank, disabled member at the current row and pushes the rows below it down;
        /// `list` is not touched until the next save rebuilds it from the grid.
        /// </summary>
        private void row_insert(object sender, EventArgs e)
        {
            int row_index = gridControlEx1.CurrentCell.RowIndex;
            if (row_index >= 1)
            {
                gridControlEx1.Rows.InsertRange(row_index, 1);
                var active_shift_set = SingleA.get_shift_objects().get_active_shift_set();
                var active_task_set = SingleA.get_task_objects().get_active_task_set();
                var group_properties_ = SingleA.get_group_properties().get_active_primitive_properties();
                staff_properties sp_members_ = SingleA.get_staff_properties();

                // The blank member gets the active shift and task sets and default properties from
                // `gen_staff_obj`.
                draw_format(new staff_property("", "", active_shift_set, active_task_set, sp_members_.gen_staff_obj(rm), false), row_index, group_properties_);
            }

            // Restripes the whole grid, because the insert shifted every row below it.
            gridControlEx1.make_zebla(false);

        }


        /// <summary>
        /// Appends `count` blank members after the last row. Example: RowCount 5 (data rows 2–5)
        /// with count 10 inserts at row 6, and the loop fills rows 6 to 15.
        /// </summary>
        private void add_rows(int count)
        {
            int row_index = gridControlEx1.RowCount;
            gridControlEx1.Rows.InsertRange(row_index + 1, count);
            var active_shift_set = SingleA.get_shift_objects().get_active_shift_set();
            var active_task_set = SingleA.get_task_objects().get_active_task_set();
            var group_properties_ = SingleA.get_group_properties().get_active_primitive_properties();
            staff_properties sp_members_ = SingleA.get_staff_properties();

            for(int i = 1; i <= count; i++)
            {
                draw_format(new staff_property("", "", active_shift_set, active_task_set, sp_members_.gen_staff_obj(rm), false), row_index + i, group_properties_);
            }

            gridControlEx1.make_zebla(false);
        }

        private void add10(object sender, EventArgs e)
        {
            add_rows(10);
        }
        private void add20(object sender, EventArgs e)
        {
            add_rows(20);
        }
        private void add50(object sender, EventArgs e)
        {
            add_rows(50);
        }
        private void add100(object sender, EventArgs e)
        {
            add_rows(100);
        }
        /// <summary>
        /// Builds a fresh context menu of the four fixed batch sizes and moves it to the cursor
        /// after showing it.
        /// </summary>
        private void rows_insert(object sender, EventArgs e)
        {
            ContextMenuStrip sub = new ContextMenuStrip() { Items = { { rm.GetString("add10rows"), null, add10 },
                { rm.GetString("add20rows"), null, add20},
                { rm.GetString("add50rows"), null, add50},
                {rm.GetString("add100rows"), null, add100 } } };
            sub.Show();
            var point = Control.MousePosition;
            sub.Top = point.Y;
            sub.Left = point.X;
        }
        public void set_datagridview_from_singleA(singleA SingleA_, ResourceManager rm_, Form4 form4_)
        {

            rm = rm_;
            SingleA = SingleA_;
            form4 = form4_;
            // Registers the row-insert handlers on the grid and disables column insertion, since
            // the columns are derived from group properties.
            gridControlEx1.set_rm(rm);
            gridControlEx1.set_columninsert_disable();
            gridControlEx1.rowinsertHandler += new EventHandler(row_insert);
            gridControlEx1.rowsinsertHandler += new EventHandler(rows_insert);
            staff_properties sp_members = SingleA.get_staff_properties();
            // A deep copy, so grid edits cannot change the stored members before `save_data_grid`.
            list = sp_members.get_members_deep_copy();
            var group_properties_ = SingleA.get_group_properties().get_active_primitive_properties();
            gridControlEx1.ColCount = group_properties_.Count + default_cols - 1;
            gridControlEx1.RowCount = list.Count + 1;
            button1.Text = rm.GetString("set");


            gridControlEx1.Rows.HeaderCount = 1;
            gridControlEx1[0, 0].Text = "No.";
            gridControlEx1[0, 1].Text = rm.GetString("enable");
            gridControlEx1[0, 2].Text = rm.GetString("staffnamename");
            gridControlEx1[0, 3].Text = rm.GetString("comment");

            gridControlEx1.ColWidths[1] = 50;
            gridControlEx1.ColWidths[2] = 160;
            gridControlEx1.ColWidths[3] = 160;
            for (int i = 0; i <= gridControlEx1.ColCount + 1; i++)
            {
                // Merges rows 0 and 1 of each column into one tall header cell, which is why data
                // starts at row 2.
                gridControlEx1.Model.CoveredRanges.Add(GridRangeInfo.Cells(0, i, 1, i));
            }
            for (int j = 0; j < group_properties_.Count; j++)
            {
                gridControlEx1[0, 4 + j].Text = group_properties_[j].def_name;
                gridControlEx1.ColWidths[4 + j] = 160;
            }

            if (SGW == null)
            {
                SGW = new SaveGridControlWidth("staff", gridControlEx1, 160, 50, 50, 160);
            }

            // Runs after the default widths are set, so any saved widths override the 160-pixel
            // defaults.
            SGW.Load();

            // Row k shows `list[k - 2]`; with 3 members RowCount is 4 and rows 2, 3 and 4 are
            // drawn.
            for (int k = 2; k <= gridControlEx1.RowCount; k++)
            {
                draw_format(list[k - 2], k, group_properties_);
            }

            gridControlEx1.make_zebla(false);

            // Keeps the leading columns and the header row in view while scrolling.
            gridControlEx1.Cols.FrozenCount = 2;
            gridControlEx1.Rows.FrozenCount = 1;

            // Turns on the grid's undo/redo command stack for cell edits.
            gridControlEx1.CommandStack.Enabled = true;
            gridControlEx1.TableStyle.HorizontalAlignment = GridHorizontalAlignment.Center;
            gridControlEx1.TableStyle.VerticalAlignment = GridVerticalAlignment.Middle;

        }




        /// <summary>
        /// Reacts only to group property changes; other sources are ignored.
        /// </summary>
        public void update_reference(ChangedSource cs)
        {
            if (cs == ChangedSource.GroupPropertyChange)
            {
                var group_properties_ = form4.get_active_primitive_properties();
                List<Dictionary<string, string>> old_values = new List<Dictionary<string, string>>();
                // Values are captured by property name before ColCount changes, because shrinking
                // the grid drops cells.
                for (int i = 2; i <= gridControlEx1.RowCount; i++)
                {
                    Dictionary<string, string> row_values = new Dictionary<string, string>();
                    for (int j = 4; j <= gridControlEx1.ColCount; j++)
                    {
                        row_values[gridControlEx1[0, j].Text] = gridControlEx1[i, j].Text;
                    }
                    old_values.Add(row_values);
                }
                // Same layout as `default_cols - 1`: three fixed columns plus one per property.
                gridControlEx1.ColCount = group_properties_.Count + 3;
                for (int j = 0; j < group_properties_.Count; j++)
                {
                    gridControlEx1[0, 4 + j].Text = group_properties_[j].def_name;
                    gridControlEx1.ColWidths[4 + j] = 160;
                    StringCollection sc = group_properties_[j].get_string_collection();

                    for (int i = 2; i <= gridControlEx1.RowCount; i++)
                    {
                        gridControlEx1[i, 4 + j].CellType = GridCellTypeName.ComboBox;
                        gridControlEx1[i, 4 + j].ChoiceList = sc;
                    }
                }

                if (SGW == null)
                {
                    SGW = new SaveGridControlWidth("staff", gridControlEx1, 160, 50, 50, 160);
                }

                SGW.Load();

                // Values are taken from each grid row as it was before the columns changed, so
                // rows inserted since the last save keep their own values.
                for (int k = 2; k <= gridControlEx1.RowCount; k++)
                {

                    for (int j = 0; j < group_properties_.Count; j++)
                    {
                        string str = gridControlEx1[0, j + 4].Text;

                        // Restores by header text. Example: columns [A, B] becoming [B, C] keep
                        // each row's B value and leave C empty, while A's values are dropped; this
                        // relies on RowCount not changing since the capture.
                        if (old_values[k - 2].ContainsKey(str))
                        {
                            gridControlEx1[k, j + 4].CellValue = old_values[k - 2][str];
                        }
                        else
                        {
                            gridControlEx1[k, j + 4].CellValue = "";
                        }
                    }

                }

                gridControlEx1.make_zebla(false);
            }
        }

        /// <summary>
        /// Validates first and returns false at the first bad row, leaving `list` unchanged; only a
        /// clean pass rebuilds `list` from every grid row.
        /// </summary>
        bool check_data_gridview()
        {
            // The header cell's colour is used to clear red marks on rows that pass.
            var backgroundcolor = gridControlEx1[0, 0].BackColor;
            SortedSet<string> names = new SortedSet<string>();
            //check all names are different
            for (int i = 2; i <= gridControlEx1.RowCount; i++)
            {
                bool use = gridControlEx1[i, 1].CellValue.ToString() == "True" || gridControlEx1[i, 1].CellValue.ToString() == "true";
                string name = gridControlEx1[i, 2].Text.RemoveWhitespace();
                // Only enabled rows need a name, and only enabled rows are checked for duplicates,
                // so disabled rows may be blank or repeat a name. Names are compared after
                // whitespace is removed.
                if (use && name == "")
                {
                    gridControlEx1[i, 0].BackColor = Color.Red;
                    // The number shown is `i - 1`, so grid row 2 is reported as 1.
                    MessageBox.Show("(" + (i - 1).ToString() + ")" + rm.GetString("name_sb_set"));
                    return false;
                }
                else if (use)
                {
                    if (names.Contains(name))
                    {
                        gridControlEx1[i, 0].BackColor = Color.Red;
                        MessageBox.Show("(" + (i - 1).ToString() + ")" + name + ":" + rm.GetString("duplicatedstaffname"));
                        return false;
                    }
                    names.Add(name);
                }
                gridControlEx1[i, 0].BackColor = backgroundcolor;
            }

            // Disabled rows are kept too; only the `use` flag marks them off.
            list = new List<staff_property>();

            for (int i = 2; i <= gridControlEx1.RowCount; i++)
            {
                string use_str = gridControlEx1[i, 1].Text.RemoveWhitespace();
                bool use = use_str == "True" || use_str == "true";
                string name = gridControlEx1[i, 2].Text.RemoveWhitespace();
                string comment = gridControlEx1[i, 3].Text;
                Dictionary<string, string> properties = new Dictionary<string, string>();
                for (int j = 4; j <= gridControlEx1.ColCount; j++)
                {
                    string prop_title = gridControlEx1[0, j].Text;
                    string prop_value = gridControlEx1[i, j].CellValue.ToString();
                    // Header and value are trimmed, so keys match the property names as written in
                    // the header.
                    properties[prop_title.Trim()] = prop_value.Trim();

                }
                // Shifts and tasks are looked up by the cleaned name from the stored members, not
                // read from the grid.
                staff_property p_staff = new staff_property(name, comment, SingleA.get_staff_properties().get_shifts(name, SingleA), SingleA.get_staff_properties().get_tasks(name, SingleA), properties, use);
                list.Add(p_staff);
            }
            return true;
        }

        /// <summary>
        /// Nothing is saved, widths included, when validation fails. The order matters: `list` must
        /// be rebuilt before `set_members`, and `form4` is told only after the data is stored.
        /// </summary>
        private void save_data_grid()
        {

            if (!check_data_gridview())
            {
                return;
            }
            if (SGW == null)
            {
                SGW = new SaveGridControlWidth("staff", gridControlEx1, 160, 50, 50, 160);
            }
            SGW.Save();

            SingleA.get_staff_properties().set_members(SingleA, list);

            form4.update_reference(ChangedSource.StaffPropertyChange);
        }

        /// <summary>
        /// Copies `shifts[i].shifts` onto `list[i]` by position, so the argument must be in the
        /// same order as `list` and at least as long.
        /// </summary>
        public void set_staff_shifts(List<staff_property> shifts)
        {
            for (int i = 0; i < list.Count; i++)
            {
                list[i].shifts = shifts[i].shifts;
            }
            SingleA.get_staff_properties().set_members(SingleA, list);
        }
        /// <summary>
        /// Same index-based copy as `set_staff_shifts`, for tasks.
        /// </summary>
        public void set_staff_tasks(List<staff_property> tasks)
        {
            for(int i = 0; i < list.Count; i++)
            {
                list[i].tasks = tasks[i].tasks;
            }
            SingleA.get_staff_properties().set_members(SingleA, list);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            save_data_grid();

        }

        /// <summary>
        /// Handles only a single-value text clipboard by writing it into every cell of every
        /// selected range; anything larger is left to the grid's default paste.
        /// </summary>
        private void gridControlEx1_ClipboardPaste(object sender, GridCutPasteEventArgs e)
        {
            DataObject obj = (DataObject)Clipboard.GetDataObject();
            string[] clipboardrows = null;
            int row_num = 0, col_num = 0;
            if (obj.GetDataPresent(DataFormats.Text))
            {
                clipboardrows = ((string)obj.GetData(DataFormats.Text)).Split('\n');
                row_num = clipboardrows.GetLength(0);
                // A trailing newline leaves an empty last piece: "abc\n" splits into ["abc", ""],
                // so the count drops to 1.
                if (row_num > 0 && clipboardrows[row_num - 1].Length == 0)
                {
                    row_num--;
                }
                if (row_num > 0)
                {
                    col_num = clipboardrows[0].Split('\t').GetLength(0);
                }

            }
            if (row_num == 1 && col_num == 1)
            {
                if (!gridControlEx1.Selections.Ranges.ActiveRange.IsEmpty)
                {
                    foreach (GridRangeInfo selected_range in gridControlEx1.Selections.Ranges)
                    {
                        for (int r = selected_range.Top; r <= selected_range.Bottom; r++)
                        {
                            for (int c = selected_range.Left; c <= selected_range.Right; c++)
                            {
                                gridControlEx1[r, c].CellValue = clipboardrows[0];
                            }
                        }
                    }
                    // Marks the paste as done so the grid does not also paste into the current
                    // cell.
                    e.Handled = true;
                    e.Result = true;
                }
            }
        }

        /// <summary>
        /// Saves column widths only; SGW exists only after setup or a property update.
        /// </summary>
        public void Save()
        {
            if (SGW != null)
            {
                SGW.Save();
            }
        }
    }
}
