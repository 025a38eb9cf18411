/*
 * Builds one solution tab from a project, its saved copy and a solution, then keeps three grids in
 * step: data_grid1 shows the schedule, grid1 evaluates the picked row commands per person, and
 * grid2 evaluates the picked column commands per day, through saved.calc_result_row or
 * calc_result_column. set_datagridview_from_singleA must run first, because both draw methods read
 * SingleA, rm, rows and the sizes of the filled data grid. Command edits and splitter moves are
 * handed to owner as lists or fractions, and the public setters take such values and redraw or
 * re-split. Events from the data grid redraw both side grids or scroll them to match.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.XlsIO;

namespace WindowsFormsApplication1
{
    // One solution, shown on one tab of solution_form: the result grid (data_grid as a result view),
    // the row results in the column on its left (grid1, one column per command) and the column
    // results below it (grid2, one row per command). Commands are picked in the first cells; the last column/row is
    // empty for a new one.
    public class solution_page : UserControl
    {
        private TabPage tp;
        /// <summary>
        /// Index of this solution: it picks the members_task entry in phase mode and is passed to
        /// the result calculations.
        /// </summary>
        private int index;
        private solution_form owner;
        /// <summary>
        /// Starts from data_grid's static default and is changed by set_default_cell_width; it also
        /// sizes the blank new-command column in grid1 and the blank row in grid2.
        /// </summary>
        private int default_cell_width = data_grid.default_cellwidth_;
        private singleA SingleA;        // the open project
        private singleA saved;          // the project as it was solved
        private ResourceManager rm;
        private solution sol;
        private task_solution tsol;     // the task solution shown in phase mode
        private bool phase_mode;
        /// <summary>
        /// The shift rows that are shown and evaluated: the task solution's members in phase mode,
        /// otherwise the solution's own members.
        /// </summary>
        private List<List<ShiftLevel>> rows;
        /// <summary>
        /// One entry per picked command; grid1 shows one column per entry, followed by one blank
        /// column.
        /// </summary>
        private List<command_options> grid1_commands = new List<command_options>();
        private List<command_options> grid2_commands = new List<command_options>();
        /// <summary>
        /// Fractions of splitContainer1's height and splitContainer2's width, kept as ratios so
        /// that a resize restores the same proportions.
        /// </summary>
        private double split1 = 0.8;
        private double split2 = 0.2;
        /// <summary>
        /// True while set_splits moves the splitters itself, so the SplitterMoved handlers do not
        /// take that for a user's move and report it to owner.
        /// </summary>
        private bool splitting;
        private SplitContainer splitContainer1;
        private SplitContainer splitContainer2;
        private GridControl grid1;
        private GridControl grid2;
        private data_grid data_grid1;

        public solution_page(TabPage tp_, int index_, solution_form owner_)
        {
            tp = tp_;
            index = index_;
            owner = owner_;
            InitializeComponent();
        }
        public void set_datagridview_from_singleA(singleA SingleA_, int index_, ResourceManager rm_, solution sol_, Form1 form1, double split1_, double split2_)
        {
            SingleA = SingleA_;
            index = index_;
            rm = rm_;
            sol = sol_;
            solutions sols = SingleA.get_solutions();
            saved = sols.get_saved_singleA(SingleA);
            // Phase mode needs both the project flag and a task solution at this index; with index
            // 2 and only two task solutions, the page falls back to the plain solution.
            phase_mode = SingleA.get_phase_mode() && sols.members_task.Count > index;
            tsol = phase_mode ? sols.members_task[index] : null;
            rows = phase_mode ? tsol.members : sol.members;

            // The label list is built from the saved project before it is passed, with its image
            // list, to the data grid fill.
            sols.create_label_tag_list(saved);
            data_grid1.set_clear_disable();
            data_grid1.set_default_cellwidth(default_cell_width);
            data_grid1.set_datagridview_from_singleA(saved, SingleA, rm, scheduling_input.make_image_list(sols.label_list),
                sols.label_list, rows, sol.members, form1, default_cell_width, phase_mode);

            // The command lists are drawn after the fill, because draw_grid1 and draw_grid2 copy
            // row counts, heights and widths from the filled data grid.
            grid1_commands = sols.get_grid1_commands();
            grid2_commands = sols.get_grid2_commands();
            draw_grid1();
            draw_grid2();
            // The splits come last so they apply to the laid-out containers; each setter calls
            // set_splits.
            set_split1_distance(split1_);
            set_split2_distance(split2_);
        }
        // Writes the result to the workbook at the export path: into the sheet of the formatted export
        // page (a template) or, otherwise, into a new workbook.
        public void excel_export(bool phase_mode)
        {
            excel_import_pages pages = SingleA.get_excel_import_pages();
            try
            {
                IWorkbook wb;
                // The formatted export type opens the existing file at export_file_path as a
                // template; any other type builds a fresh workbook.
                if (pages.get_page_type(rm) == rm.GetString("excel_formatted_export"))
                {
                    // Opened for reading while other programs may keep the file open for writing.
                    using (FileStream fs = new FileStream(pages.export_file_path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    {
                        wb = new ExcelEngine().Excel.Workbooks.Open(fs);
                    }
                    IWorksheet ws = null;
                    // Sheet names are compared with the page name exactly; if none matches, the
                    // code throws, the catch only shows the message, and nothing is saved.
                    foreach (IWorksheet w in wb.Worksheets)
                    {
                        if (w.Name == pages.get_page_name(rm))
                        {
                            ws = w;
                        }
                    }
                    if (ws == null)
                    {
                        throw new Exception(rm.GetString("cannotfind") + " " + pages.get_page_name(rm));
                    }
                    data_grid1.format_output_to_excel(SingleA, ws, pages.get_sub_type(rm), phase_mode, grid1);
                }
                else
                {
                    // Create(1) gives a single sheet, which is renamed to the page name before the
                    // output is written.
                    wb = new ExcelEngine().Excel.Workbooks.Create(1);
                    wb.Worksheets[0].Name = pages.get_page_name(rm);
                    data_grid1.output_to_excel(wb.Worksheets[0], phase_mode);
                }
                // Both branches hand the filled workbook to pages.save.
                pages.save(wb);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }
        public void set_cell_size(int w)
        {
            data_grid1.set_cell_width(w);
        }
        public void set_split1_distance(double dis)
        {
            split1 = dis;
            set_splits();
        }
        public void set_split2_distance(double dis)
        {
            split2 = dis;
            set_splits();
        }
        public void set_grid1_commands(List<command_options> co)
        {
            grid1_commands = co;
            draw_grid1();
        }
        public void set_grid2_commands(List<command_options> co)
        {
            grid2_commands = co;
            draw_grid2();
        }
        public void set_default_font(bool b)
        {
            data_grid1.set_default_font(b);
        }
        public void set_default_cell_width(int w)
        {
            default_cell_width = w;
            data_grid1.set_default_cellwidth(w);
            // A new page gets its width before it is filled; the fill then uses it.
            if (SingleA != null)
            {
                data_grid1.set_cell_width(w);
            }
        }
        public int get_default_cell_width()
        {
            return default_cell_width;
        }

        /// <summary>
        /// White when there is no entry, the list is too short for i, or the value is zero;
        /// otherwise yellow for a positive and red for a negative value, e.g. [0, 2, -1] gives
        /// white, yellow, red.
        /// </summary>
        private Color result_color(List<int> barray, int i)
        {
            if (barray == null || barray.Count <= i || barray[i] == 0)
            {
                return Color.White;
            }
            return barray[i] > 0 ? Color.Yellow : Color.Red;
        }

        // Rows as in the result grid: the command in row 1, its day option in row 2, a person's result below.
        private void draw_grid1()
        {
            GridControl g = data_grid1.get_grid();
            StringCollection commands = new StringCollection();
            commands.Add("");
            SingleA.get_saved_row_constraints(commands);
            // The header and frozen rows mirror the data grid so that grid1 lines up with it row
            // for row.
            grid1.Rows.HeaderCount = data_grid.person_offset - 1;
            grid1.Rows.FrozenCount = g.Rows.FrozenCount;
            grid1.RowCount = g.RowCount;
            // The extra column is the blank one for a new command; with two commands ColCount is
            // 3, and column 3 gets a default empty command_options.
            grid1.ColCount = grid1_commands.Count + 1;
            grid1[0, 0].Text = rm.GetString("rowconstraint");
            grid1.ColWidths[0] = data_grid.col0_width;
            // Copies each row's height and hidden state, and from the person rows on the person
            // name in column 0, so the columns align with the data grid's rows.
            for (int r = 0; r <= g.RowCount; r++)
            {
                grid1.RowHeights[r] = data_grid1.get_row_height(r);
                grid1.Rows.Hidden[r] = g.Rows.Hidden[r];
                if (r >= data_grid.person_offset)
                {
                    grid1[r, 0].Text = g[r, 0].Text;
                }
            }
            for (int c = 1; c <= grid1.ColCount; c++)
            {
                command_options co = c <= grid1_commands.Count ? grid1_commands[c - 1] : new command_options("", "", default_cell_width);
                grid1.ColWidths[c] = co.width;
                grid1[1, c].CellType = GridCellTypeName.ComboBox;
                grid1[1, c].ChoiceList = commands;
                grid1[1, c].Text = co.command;
                grid1[2, c].CellType = GridCellTypeName.ComboBox;
                grid1[2, c].ChoiceList = SingleA.get_active_day_collections(true);
                grid1[2, c].Text = co.option;
                List<int> barray = new List<int>();
                // A blank command gets no calculation, so its cells are cleared and painted white.
                StringCollection sc = co.command == "" ? new StringCollection() :
                    saved.calc_result_row(SingleA, co.command, co.option, rows, sol.members, ref barray, index);
                // Results fill the person rows from person_offset down; with RowCount 10 and
                // person_offset 3, i runs from 0 to 7, and rows past the end of sc stay empty.
                for (int i = 0; i + data_grid.person_offset <= grid1.RowCount; i++)
                {
                    grid1[i + data_grid.person_offset, c].Text = i < sc.Count ? sc[i] : "";
                    grid1[i + data_grid.person_offset, c].BackColor = result_color(barray, i);
                }
            }
        }

        // Columns as in the result grid: the command in column 0, its staff option in column 1, a day's result to the right.
        private void draw_grid2()
        {
            GridControl g = data_grid1.get_grid();
            StringCollection commands = new StringCollection();
            commands.Add("");
            SingleA.get_saved_column_constraints(commands);
            grid2.Cols.FrozenCount = g.Cols.FrozenCount;
            grid2.ColCount = g.ColCount;
            // The same pattern turned on its side: commands are rows, the extra row is blank for a
            // new command, and co.width serves as that row's height.
            grid2.RowCount = grid2_commands.Count + 1;
            grid2[0, 0].Text = rm.GetString("columnconstraint");
            for (int c = 0; c <= g.ColCount; c++)
            {
                grid2.ColWidths[c] = data_grid1.get_column_width(c);
                if (c >= data_grid.day_offset)
                {
                    // The day headers come from the data grid's row 0 in phase mode and from row 1
                    // otherwise.
                    grid2[0, c].Text = g[phase_mode ? 0 : 1, c].Text;
                }
            }
            for (int r = 1; r <= grid2.RowCount; r++)
            {
                command_options co = r <= grid2_commands.Count ? grid2_commands[r - 1] : new command_options("", "", default_cell_width);
                grid2.RowHeights[r] = co.width;
                grid2[r, 0].CellType = GridCellTypeName.ComboBox;
                grid2[r, 0].ChoiceList = commands;
                grid2[r, 0].Text = co.command;
                grid2[r, 1].CellType = GridCellTypeName.ComboBox;
                grid2[r, 1].ChoiceList = SingleA.get_active_group_members_collections(true);
                grid2[r, 1].Text = co.option;
                List<int> barray = new List<int>();
                bool covered = false;
                StringCollection sc = co.command == "" ? new StringCollection() :
                    saved.calc_result_column(SingleA, co.command, co.option, rows, sol.members, ref barray, index, ref covered);
                // Results fill the day columns from day_offset to the right, one per entry of sc,
                // coloured by the matching barray entry.
                for (int i = 0; i + data_grid.day_offset <= grid2.ColCount; i++)
                {
                    grid2[r, i + data_grid.day_offset].Text = i < sc.Count ? sc[i] : "";
                    grid2[r, i + data_grid.day_offset].BackColor = result_color(barray, i);
                }
            }
        }

        // A command picked (or emptied) in grid1 goes to every page and to the project.
        private void grid1_CurrentCellChanged(object sender, EventArgs e)
        {
            // Only columns with a command are kept, in left-to-right order and with their current
            // widths; the blank trailing column and any emptied column drop out.
            List<command_options> co = new List<command_options>();
            for (int c = 1; c <= grid1.ColCount; c++)
            {
                if (grid1[1, c].Text != "")
                {
                    co.Add(new command_options(grid1[1, c].Text, grid1[2, c].Text, grid1.ColWidths[c]));
                }
            }
            owner.propagate_grid1(co, this);
        }

        private void grid2_CurrentCellChanged(object sender, EventArgs e)
        {
            List<command_options> co = new List<command_options>();
            for (int r = 1; r <= grid2.RowCount; r++)
            {
                if (grid2[r, 0].Text != "")
                {
                    co.Add(new command_options(grid2[r, 0].Text, grid2[r, 1].Text, grid2.RowHeights[r]));
                }
            }
            owner.propagate_grid2(co, this);
        }

        // The solution becomes the schedule input, which is shown again.
        private void send_to_input(object sender, EventArgs e)
        {
            if (phase_mode)
            {
                // The saved project is recorded as history before the solution is sent to the
                // input; the schedule form is refreshed afterwards.
                tsol.save_as_history(saved);
                tsol.send_to_input(SingleA);
            }
            else
            {
                sol.save_as_history(saved);
                sol.send_to_input(SingleA);
            }
            owner.update_schedule_form();
        }

        // The schedule input shows where the solution differs from it.
        private void compare(object sender, EventArgs e)
        {
            History His;
            if (phase_mode)
            {
                // The same history step runs before the comparison, and the resulting History is
                // passed to owner to display.
                tsol.save_as_history(saved);
                His = tsol.compare_history(SingleA);
            }
            else
            {
                sol.save_as_history(saved);
                His = sol.compare_history(SingleA);
            }
            owner.display_diff(His);
        }

        // The splits are kept as parts of the page's height and width, the same on every page.
        private void set_splits()
        {
            splitting = true;
            // Fractions become pixel distances, e.g. 0.8 of a height of 412 is 329; a distance
            // outside the containers' minimum panel sizes is skipped, and the splitter stays where
            // it was.
            int d1 = (int)(split1 * splitContainer1.Height);
            int d2 = (int)(split2 * splitContainer2.Width);
            if (d1 > splitContainer1.Panel1MinSize && d1 < splitContainer1.Height - splitContainer1.Panel2MinSize - splitContainer1.SplitterWidth)
            {
                splitContainer1.SplitterDistance = d1;
            }
            if (d2 > splitContainer2.Panel1MinSize && d2 < splitContainer2.Width - splitContainer2.Panel2MinSize - splitContainer2.SplitterWidth)
            {
                splitContainer2.SplitterDistance = d2;
            }
            splitting = false;
        }

        private void splitContainer1_SplitterMoved(object sender, SplitterEventArgs e)
        {
            if (!splitting && splitContainer1.Height > 0)
            {
                // Stored as a fraction of the current size so that other pages and later resizes
                // can reproduce it; the zero check avoids dividing by a collapsed height.
                split1 = (double)splitContainer1.SplitterDistance / splitContainer1.Height;
                owner.set_split1_distance(this, split1);
            }
        }

        private void splitContainer2_SplitterMoved(object sender, SplitterEventArgs e)
        {
            if (!splitting && splitContainer2.Width > 0)
            {
                split2 = (double)splitContainer2.SplitterDistance / splitContainer2.Width;
                owner.set_split2_distance(this, split2);
            }
        }

        /// <summary>
        /// Besides the layout, this wiring keeps the side grids in step: a vertical scroll of the
        /// data grid moves grid1's top row, a horizontal scroll or left-column change moves grid2's
        /// left column, a cell width change redraws both, and a row hidden in the data grid is
        /// hidden in grid1 too; the Excel handler passes the page's own phase_mode.
        /// </summary>
        private void InitializeComponent()
        {
            this.splitContainer1 = new SplitContainer();
            this.splitContainer2 = new SplitContainer();
            this.grid1 = new GridControl();
            this.grid2 = new GridControl();
            this.data_grid1 = new data_grid();
            ((System.ComponentModel.ISupportInitialize)(this.grid1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grid2)).BeginInit();
            this.splitContainer1.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer2: the row results in the left column, beside the result grid and the
            // column results
            // 
            this.splitContainer2.Dock = DockStyle.Fill;
            this.splitContainer2.Panel1.Controls.Add(this.grid1);
            this.splitContainer2.Panel2.Controls.Add(this.splitContainer1);
            this.splitContainer2.Size = new Size(784, 412);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.SplitterMoved += new SplitterEventHandler(this.splitContainer2_SplitterMoved);
            this.splitContainer2.SizeChanged += (s, e) => set_splits();
            // 
            // splitContainer1: the result grid in the top row, the column results below it
            // 
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.Orientation = Orientation.Horizontal;
            this.splitContainer1.Panel1.Controls.Add(this.data_grid1);
            this.splitContainer1.Panel2.Controls.Add(this.grid2);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.SplitterMoved += new SplitterEventHandler(this.splitContainer1_SplitterMoved);
            this.splitContainer1.SizeChanged += (s, e) => set_splits();
            // 
            // grid1, grid2, data_grid1
            // 
            this.grid1.Dock = DockStyle.Fill;
            this.grid1.Name = "grid1";
            this.grid1.CurrentCellChanged += new EventHandler(this.grid1_CurrentCellChanged);
            this.grid2.Dock = DockStyle.Fill;
            this.grid2.Name = "grid2";
            this.grid2.CurrentCellChanged += new EventHandler(this.grid2_CurrentCellChanged);
            this.data_grid1.Dock = DockStyle.Fill;
            this.data_grid1.Name = "data_grid1";
            this.data_grid1.sendtoinputHandler = new EventHandler(this.send_to_input);
            this.data_grid1.compareHandler = new EventHandler(this.compare);
            this.data_grid1.excelHandler = (s, e) => excel_export(phase_mode);
            this.data_grid1.verrticalscrollHandler = (s, e) => grid1.TopRowIndex = data_grid1.get_grid().TopRowIndex;
            this.data_grid1.horizontalscrollHandler = (s, e) => grid2.LeftColIndex = data_grid1.get_grid().LeftColIndex;
            this.data_grid1.leftcolchangedHandler = this.data_grid1.horizontalscrollHandler;
            this.data_grid1.cellwidthchangedHandler = (s, e) => { draw_grid1(); draw_grid2(); };
            this.data_grid1.hiddenHandler += (e) => grid1.Rows.Hidden[e.TestNumValue] = e.use;
            // 
            // solution_page
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer2);
            this.Name = "solution_page";
            this.Size = new Size(784, 412);
            ((System.ComponentModel.ISupportInitialize)(this.grid1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grid2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
