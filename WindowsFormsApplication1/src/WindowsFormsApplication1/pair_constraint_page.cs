/*
 * Edits one group of pair rules on a grid held by constraint_base. set_datagridview_from_singleA
 * runs first: it wires the base control's events, copies the group's rules into list and draws one
 * row per rule, with drop-down choices taken from the project data. A save runs
 * check_data_gridview, which stops at the first bad enabled row. It then rebuilds the whole list
 * from the grid and writes the list, the group name and the enable flag into the project's pair
 * constraints at index page_no. Inserting or deleting pages and setting the tab colour are handed
 * to the owning pair_force_form.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Resources;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using ExtensionMethods;

namespace WindowsFormsApplication1
{
    /// <summary>
    /// One tab of the pair constraint window: the rules of one pair_constraints_group. Row 0 holds
    /// the titles and data rows start at 2 (rows 0 and 1 are merged), as on the row and column
    /// pages. Columns: 1 enable, 2 name, 3 day type, 4-6 staff, shift and operator of side A, 7-9
    /// the same for side B, 10 day offset of B, 11 inhibit or request, 12 soft level.
    /// </summary>
    public class pair_constraint_page : UserControl
    {
        /// <summary>
        /// This is the index into the project's pair constraint groups that save_data_grid writes
        /// to. It can be changed through set_page_no.
        /// </summary>
        int page_no;
        /// <summary>
        /// This value is copied from the group. It switches the shift choices of both sides to
        /// tasks and retitles column 5. It also skips the shift, operator and offset checks.
        /// </summary>
        bool phase_mode;
        private pair_force_form ccf;
        private singleA SingleA;
        /// <summary>
        /// This reference is used only for the tab colour. Rules are saved through page_no, not
        /// through this reference.
        /// </summary>
        private pair_constraints_group CCG;
        /// <summary>
        /// Holds the rules as last loaded or saved. Each save builds a new list from the grid.
        /// </summary>
        List<pair_constraint> list = new List<pair_constraint>();
        private ResourceManager rm;
        public TabPage tabpage;
        /// <summary>
        /// Widths are stored under "pair" or "pairphase", so the two modes keep separate widths.
        /// </summary>
        SaveGridControlWidth SGW;
        private constraint_base constraint_base1;

        /// <summary>
        /// This is the highest column index, so the grid has columns 0 to 12, with column 0 holding
        /// the row number.
        /// </summary>
        const int last_col = 12;

        public pair_constraint_page(TabPage tabpage_, int page_no_, pair_force_form ccf_)
        {
            tabpage = tabpage_;
            page_no = page_no_;
            ccf = ccf_;
            InitializeComponent();
        }
        public void set_page_no(int p)
        {
            page_no = p;
        }

        // constraint_type 0 is an inhibition (NG when both sides meet their operator), any other
        // value a request.
        private StringCollection make_constraint_type_collection()
        {
            // The order matters: draw_format and save_data_grid map index 0 to inhibit and 1 to
            // request.
            StringCollection d = new StringCollection();
            d.Add(rm.GetString("pairinhibit"));
            d.Add(rm.GetString("pairrequest"));
            return d;
        }
        private StringCollection make_operator_collection()
        {
            StringCollection d = new StringCollection();
            d.Add("AND");
            d.Add("OR");
            return d;
        }
        // In phase mode side A's shift is compared with the task of the phase.
        private StringCollection make_shift_collection()
        {
            if (phase_mode) return SingleA.get_active_task_collections(true);
            return SingleA.get_active_shift_collections(false);
        }

        private void mark(int i, string message)
        {
            // Only the number cell turns red. The message shows i - 1, so the first data row, grid
            // row 2, appears as (1).
            constraint_base1.get_grid()[i, 0].BackColor = Color.Red;
            MessageBox.Show("(" + (i - 1).ToString() + ")" + message);
        }

        public bool check_data_gridview()
        {
            // For a disabled group nothing is checked, so save_data_grid stores the grid as it
            // stands.
            if (constraint_base1.get_checkbox().CheckState != CheckState.Checked) return true;
            GridControl g = constraint_base1.get_grid();
            // This is the title cell's colour. It is used to reset rows that pass, which clears a
            // red mark left by an earlier check.
            Color c0 = g[0, 0].BackColor;
            StringCollection days = SingleA.get_active_day_collections(false, "");
            StringCollection staffs = SingleA.get_active_members_and_persons_collections(false);
            StringCollection shifts = make_shift_collection();
            StringCollection types = make_constraint_type_collection();
            // op_match reads AND, OR, ">=n", "<=n" and ">=a<=b".
            Regex op = new Regex("^(AND|OR|>=[0-9]+|<=[0-9]+|>=[0-9]+<=[0-9]+)$");
            // Collects the names already used by enabled rows, with whitespace removed. Disabled
            // rows may repeat a name.
            SortedSet<string> hs = new SortedSet<string>();

            // RowCount is the rule count + 1, so rows 2 to RowCount hold one rule each; 3 rules
            // give rows 2 to 4.
            for (int i = 2; i <= g.RowCount; i++)
            {
                // The enable checkbox stores the strings "true" and "false", hence the text
                // comparison. Disabled rows skip all checks.
                if (g[i, 1].Text == "true")
                {
                    string def_name = g[i, 2].Text.RemoveWhitespace();
                    if (def_name == "") { mark(i, rm.GetString("name_sb_set")); return false; }
                    if (hs.Contains(def_name)) { mark(i, def_name + ":" + rm.GetString("duplicateddefname")); return false; }
                    hs.Add(def_name);
                    // Day type and both staff columns are checked in both modes.
                    if (!days.Contains(g[i, 3].Text.RemoveWhitespace())) { mark(i, rm.GetString("invaliddaytype")); return false; }
                    if (!staffs.Contains(g[i, 4].Text.RemoveWhitespace()) || !staffs.Contains(g[i, 7].Text.RemoveWhitespace()))
                    {
                        mark(i, rm.GetString("invalidgrouptype"));
                        return false;
                    }
                    // Outside phase mode both shifts and operators take part in the result.
                    if (!phase_mode)
                    {
                        if (!shifts.Contains(g[i, 5].Text.RemoveWhitespace()) || !shifts.Contains(g[i, 8].Text.RemoveWhitespace()))
                        {
                            mark(i, rm.GetString("invalidshifttype"));
                            return false;
                        }
                        int offset;
                        string offset_s = g[i, 10].Text.RemoveWhitespace();
                        // Each side's operator must be AND, OR, ">=n", "<=n" or ">=a<=b", matched
                        // after whitespace is removed. So "> = 2" passes as ">=2", while ">2"
                        // fails. A blank offset passes, but "1.5" fails.
                        if (!op.IsMatch(g[i, 6].Text.RemoveWhitespace()) || !op.IsMatch(g[i, 9].Text.RemoveWhitespace())
                            || (offset_s != "" && !int.TryParse(offset_s, out offset)))
                        {
                            mark(i, rm.GetString("valueisinvalid"));
                            return false;
                        }
                    }
                    // The type must be one of the two localized strings.
                    if (!types.Contains(g[i, 11].Text.RemoveWhitespace())) { mark(i, rm.GetString("invalidconstrainttype")); return false; }
                }
                // Only reached for rows that passed or are disabled. Rows after a failing row keep
                // their colour.
                g[i, 0].BackColor = c0;
            }
            return true;
        }

        private void save_data_grid()
        {
            // Nothing is written if any enabled row fails.
            if (!check_data_gridview()) return;
            GridControl g = constraint_base1.get_grid();
            list = new List<pair_constraint>();
            for (int i = 2; i <= g.RowCount; i++)
            {
                // Disabled rows are saved too, with whatever text they hold.
                pair_constraint pc = new pair_constraint(g[i, 2].Text.RemoveWhitespace(), phase_mode);
                pc.use = g[i, 1].Text == "true";
                pc.day_type = g[i, 3].Text.RemoveWhitespace();
                pc.staff_property_typeA = g[i, 4].Text.RemoveWhitespace();
                pc.shift_typeA = g[i, 5].Text.RemoveWhitespace();
                pc.operatorA = g[i, 6].Text.RemoveWhitespace();
                pc.staff_property_typeB = g[i, 7].Text.RemoveWhitespace();
                pc.shift_typeB = g[i, 8].Text.RemoveWhitespace();
                pc.operatorB = g[i, 9].Text.RemoveWhitespace();
                // TryParse sets the out field to 0 on failure, so a blank or non-numeric offset is
                // saved as 0.
                int.TryParse(g[i, 10].Text.RemoveWhitespace(), out pc.dayoffset);
                // Any text other than the request string, including a blank in a disabled row, is
                // saved as inhibit (0).
                pc.constraint_type = g[i, 11].Text.RemoveWhitespace() == rm.GetString("pairrequest") ? 1 : 0;
                // An empty level is 0, no soft level.
                int.TryParse(g[i, 12].Text.RemoveWhitespace(), out pc.soft_constraint_level);
                list.Add(pc);
            }
            pair_constraints pcs = SingleA.get_pair_constraints();
            // The group's name and enable flag are saved together with its rules.
            pcs.members[page_no].def_name = constraint_base1.get_textbox().Text.RemoveWhitespace();
            pcs.members[page_no].use = constraint_base1.get_checkbox().CheckState == CheckState.Checked;
            pcs.members[page_no].members = list;
            // The owner is told only after the project data holds the new rules.
            ccf.solving_parameter_update();
        }

        /// <summary>
        /// Both the save button and the enable checkbox are wired here, so ticking the checkbox
        /// also saves.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            save_data_grid();
        }

        private void text_changed(object sender, EventArgs e)
        {
            // The tab title follows the name box as the user types, while the stored group name
            // changes only on save.
            tabpage.Text = constraint_base1.get_textbox().Text;
        }

        private void insert_page(object sender, EventArgs e)
        {
            // The page's own index tells the owner where to insert.
            ccf.insert_page(page_no, false);
        }
        private void insert_page_phase(object sender, EventArgs e)
        {
            // The true flag is the only difference from insert_page.
            ccf.insert_page(page_no, true);
        }
        private void delete_page(object sender, EventArgs e)
        {
            ccf.delete_page(page_no);
        }
        private void set_tab_color(object sender, EventArgs e)
        {
            ColorDialog colorChangeForm = new ColorDialog();
            // On Cancel the group's colour stays unchanged.
            if (colorChangeForm.ShowDialog() != DialogResult.Cancel)
            {
                CCG.set_tab_color(colorChangeForm.Color);
                ccf.tab_color_update();
            }
        }

        private void table_layout_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // A fresh menu is built on each right click.
                ContextMenuStrip CMS = new ContextMenuStrip
                {
                    Items =
                    {
                        { rm.GetString("insertpage"), null, insert_page },
                        { rm.GetString("insertpagephase"), null, insert_page_phase },
                        { rm.GetString("deletepage"), null, delete_page },
                        { rm.GetString("settabcolor"), null, set_tab_color },
                    }
                };
                // The menu is shown first and then moved to the pointer's screen position.
                CMS.Show();
                Point cp = Control.MousePosition;
                CMS.Top = cp.Y;
                CMS.Left = cp.X;
            }
        }

        private void row_insert(object sender, EventArgs e)
        {
            // The new row goes in at the current row, pushing that row down, and gets the defaults
            // of a blank rule.
            int ix = constraint_base1.get_grid().CurrentCell.RowIndex;
            if (ix >= 1)
            {
                constraint_base1.get_grid().Rows.InsertRange(ix, 1);
                draw_format(new pair_constraint("", phase_mode), ix);
            }
            // Redraws the row banding even when no row was inserted.
            constraint_base1.make_zebla();
        }

        private void row_add(object sender, EventArgs e)
        {
            // One past the last row, so the rule is appended; with rows 2 to 4 present it goes in
            // at row 5.
            int ix = constraint_base1.get_grid().RowCount + 1;
            constraint_base1.get_grid().Rows.InsertRange(ix, 1);
            draw_format(new pair_constraint("", phase_mode), ix);
            constraint_base1.make_zebla();
        }

        private void combo(int i, int j, StringCollection choices, string value)
        {
            // Turns the cell into a drop-down with the given choices and current value.
            constraint_base1.get_grid()[i, j].CellType = GridCellTypeName.ComboBox;
            constraint_base1.get_grid()[i, j].ChoiceList = choices;
            constraint_base1.get_grid()[i, j].CellValue = value;
        }

        private void draw_format(pair_constraint pc, int i)
        {
            GridControl g = constraint_base1.get_grid();
            StringCollection staffs = SingleA.get_active_members_and_persons_collections(false);
            StringCollection shifts = make_shift_collection();
            StringCollection ops = make_operator_collection();
            g[i, 1].CellType = GridCellTypeName.CheckBox;
            // The checked and unchecked values are "true" and "false", which the check and save
            // code compare against.
            g[i, 1].CheckBoxOptions = new GridCheckBoxCellInfo("true", "false", "", true);
            g[i, 1].CellValue = pc.use ? "true" : "false";
            g[i, 2].CellValue = pc.def_name;
            combo(i, 3, SingleA.get_active_day_collections(false, ""), pc.day_type);
            combo(i, 4, staffs, pc.staff_property_typeA);
            combo(i, 5, shifts, pc.shift_typeA);
            combo(i, 6, ops, pc.operatorA);
            combo(i, 7, staffs, pc.staff_property_typeB);
            combo(i, 8, shifts, pc.shift_typeB);
            combo(i, 9, ops, pc.operatorB);
            // The offset is shown as text, so 0 appears as "0" rather than blank.
            g[i, 10].CellValue = pc.dayoffset.ToString();
            StringCollection types = make_constraint_type_collection();
            // Maps 0 to inhibit and any other value to request, matching the collection order.
            combo(i, 11, types, types[pc.constraint_type == 0 ? 0 : 1]);
            combo(i, 12, SingleA.get_soft_constraint_level_collection(true), pc.get_soft_constraint_level_as_string());
        }

        // Lists follow the project's current days, staff and shifts each time one opens.
        private void gridControl1_CurrentCellShowingDropDown(object sender, EventArgs e)
        {
            // Only the day, staff and shift columns are refreshed here. The operator, type and
            // level lists keep what draw_format gave them.
            GridCurrentCell cc = constraint_base1.get_grid().CurrentCell;
            GridStyleInfo cell = constraint_base1.get_grid()[cc.RowIndex, cc.ColIndex];
            if (cc.ColIndex == 3) cell.ChoiceList = SingleA.get_active_day_collections(false, "");
            if (cc.ColIndex == 4 || cc.ColIndex == 7) cell.ChoiceList = SingleA.get_active_members_and_persons_collections(false);
            if (cc.ColIndex == 5 || cc.ColIndex == 8) cell.ChoiceList = make_shift_collection();
        }
        private void colwidthchanged(object sender, GridRowColSizeChangedEventArgs e)
        {
            // Only records which page had its columns resized; the widths are written by Save.
            ccf.column_width_changed_page = this;
        }

        /// <summary>
        /// Runs once per page: it attaches the handlers and fills the grid from a copy of the
        /// group's rules, which are replaced only when the page is set.
        /// </summary>
        public void set_datagridview_from_singleA(singleA SingleA_, ResourceManager rm_, pair_constraints_group ccg)
        {
            phase_mode = ccg.phase_mode;
            SingleA = SingleA_;
            rm = rm_;
            CCG = ccg;
            constraint_base1.get_checkbox().Click += button1_Click;
            constraint_base1.get_button1().Click += button1_Click;
            constraint_base1.get_textbox().TextChanged += text_changed;
            constraint_base1.get_table_layout().MouseClick += table_layout_MouseClick;
            constraint_base1.rowinsertHandler += row_insert;
            constraint_base1.rowaddHandler += row_add;
            constraint_base1.get_grid().ColWidthsChanged += colwidthchanged;
            constraint_base1.get_grid().CurrentCellShowingDropDown += gridControl1_CurrentCellShowingDropDown;

            // Working on a copy keeps grid edits out of the project until a successful save.
            list = ccg.get_members_deep_copy();
            // The base control is set up before the grid is sized and titled here.
            constraint_base1.set_datagridview_from_singleA(SingleA, rm);
            constraint_base1.get_textbox().Text = ccg.def_name;
            GridControl g = constraint_base1.get_grid();
            // The extra row is the second title row, so data rows run from 2 to Count + 1.
            g.RowCount = ccg.members.Count + 1;
            g.ColCount = last_col;
            constraint_base1.get_checkbox().CheckState = ccg.use ? CheckState.Checked : CheckState.Unchecked;

            string a = " A", b = " B";
            g[0, 0].Text = "No.";
            g[0, 1].Text = rm.GetString("enable");
            g[0, 2].Text = rm.GetString("name");
            g[0, 3].Text = rm.GetString("daytype");
            g[0, 4].Text = rm.GetString("staff") + a;
            g[0, 5].Text = rm.GetString(phase_mode ? "tasktype" : "shifttype") + a;
            g[0, 6].Text = rm.GetString("operator") + a;
            g[0, 7].Text = rm.GetString("staff") + b;
            g[0, 8].Text = rm.GetString("shifttype") + b;
            g[0, 9].Text = rm.GetString("operator") + b;
            g[0, 10].Text = rm.GetString("dayoffset") + b;
            g[0, 11].Text = rm.GetString("constrainttype");
            g[0, 12].Text = rm.GetString("softconstraintlevel");
            // Rows 0 and 1 are merged per column below, so each title spans two rows.
            g.Rows.HeaderCount = 1;
            for (int i = 0; i <= last_col; i++)
            {
                g.Model.CoveredRanges.Add(GridRangeInfo.Cells(0, i, 1, i));
            }
            SGW = new SaveGridControlWidth(phase_mode ? "pairphase" : "pair", g, 100,
                50, 50, 120, 120, 120, 100, 60, 120, 100, 60, 80, 100, 80);
            // Saved widths are applied after the columns exist.
            SGW.Load();
            for (int i = 2; i <= g.RowCount; i++)
            {
                // Grid row i shows rule i - 2, so row 2 shows rule 0.
                draw_format(list[i - 2], i);
            }
            constraint_base1.make_zebla();

            g.Cols.FrozenCount = 2;
            g.Rows.FrozenCount = 1;
            // Enabled only after filling, so the initial drawing is not recorded as edits.
            g.CommandStack.Enabled = true;
        }
        public void Save()
        {
            // Widths are written under the mode's key chosen at set-up.
            SGW.Save();
        }

        private void InitializeComponent()
        {
            this.constraint_base1 = new WindowsFormsApplication1.constraint_base();
            this.SuspendLayout();
            // 
            // constraint_base1
            // 
            this.constraint_base1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.constraint_base1.Location = new System.Drawing.Point(0, 0);
            this.constraint_base1.Name = "constraint_base1";
            this.constraint_base1.Size = new System.Drawing.Size(836, 594);
            this.constraint_base1.TabIndex = 0;
            // 
            // pair_constraint_page
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.constraint_base1);
            this.Name = "pair_constraint_page";
            this.Size = new System.Drawing.Size(836, 594);
            this.ResumeLayout(false);
        }
    }
}
