/*
 * Provides a grid editor for named date aggregates, where each row combines day types or earlier
 * aggregates with an operator, and previews the dates a row yields. set_form and then
 * set_datagridview_from_singleA must run first: they supply the owning form, the resource strings
 * and a deep copy of the stored aggregates, and build the grid. Row 0 and row 1 are headers and
 * data starts at row 2. Column 1 is the enable box, column 2 the name, column 3 the operator and
 * columns 4 onward the operands. Clicking a row evaluates it recursively through calc_Set and
 * shows the dates in userControl31. The set button validates every row and writes the rows back.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.Collections.Generic;
using Syncfusion.Windows.Forms.Grid;
using System.Resources;
using System.ComponentModel;
using System.Drawing;
using System.Collections.Specialized;
using ExtensionMethods;

namespace WindowsFormsApplication1
{
    public class UserControl5 : UserControl
    {
        /// <summary>
        /// Needed by get_daytype_ids, which returns empty choice lists while it is null, and by
        /// save_data_grid, which notifies it after storing.
        /// </summary>
        private Form2 form2 = null;
        private singleA SingleA = null;
        /// <summary>
        /// Working copy of the aggregates; it is filled from a deep copy, so edits don't touch the
        /// stored members until save_data_grid calls set_members.
        /// </summary>
        private List<date_aggregate_class> list = new List<date_aggregate_class>();
        ResourceManager rm;
        /// <summary>
        /// Index of the first operand column, so ColCount equals shift_options + default_cols - 1.
        /// </summary>
        const int default_cols = 4;
        /// <summary>
        /// Created in set_datagridview_from_singleA, so Save works only after that call.
        /// </summary>
        SaveGridControlWidth SGW = null;
        /// <summary>
        /// Number of operand columns; for example 3 operand columns occupy columns 4 to 6.
        /// </summary>
        int shift_options = 0;

        private System.ComponentModel.IContainer components = null;
        private SplitContainer splitContainer1;
        private SplitContainer splitContainer2;
        private TableLayoutPanel tableLayoutPanel1;
        private Button button1;
        private GridControlEx gridControlEx1;
        private UserControl3 userControl31;

        public UserControl5()
        {
            InitializeComponent();
        }
        public void set_form(Form2 f2_)
        {
            form2 = f2_;
        }
        /// <summary>
        /// Paints one row across every column: even rows get light yellow and odd rows white.
        /// </summary>
        private void make_zebla(int i)
        {
            for (int j = 1; j <= gridControlEx1.ColCount; j++)
            {
                if (i % 2 == 0)
                    gridControlEx1[i, j].BackColor = Color.LightYellow;
                else
                    gridControlEx1[i, j].BackColor = Color.White;
            }
        }
        /// <summary>
        /// Repaints all data rows from row 2. Callers run it after inserts so the stripes stay
        /// correct once rows shift.
        /// </summary>
        private void make_zebla()
        {
            for (int i = 2; i <= gridControlEx1.RowCount; i++)
                make_zebla(i);
        }
        /// <summary>
        /// Builds the operator choices: an empty entry, the three localized logical operators, day
        /// offsets -7 to -1 and +1 to +10 with zero left out, and the Rep periods 2, 3, 4, 7 and
        /// 14, giving 26 entries. calc_Set reads the offset and Rep entries back by parsing their
        /// text.
        /// </summary>
        private StringCollection make_operators_options()
        {
            StringCollection sc = new StringCollection();
            sc.Add("");
            sc.Add(rm.GetString("or_operator"));
            sc.Add(rm.GetString("and_operator"));
            sc.Add(rm.GetString("not_operator"));
            for (int i = -7; i <= 10; i++)
            {
                string s = i.ToString();
                if (i < 0)
                {
                    sc.Add(s);
                }
                else if (i != 0)
                {
                    s = "+" + i.ToString();
                    sc.Add(s);
                }
            }
            sc.Add("Rep2");
            sc.Add("Rep3");
            sc.Add("Rep4");
            sc.Add("Rep7");
            sc.Add("Rep14");
            return sc;
        }
        /// <summary>
        /// Maps the stored OR/AND/NOT keywords to their localized grid text. Offsets, Rep entries
        /// and empty values pass through unchanged.
        /// </summary>
        string operator_conversion_to_grid(string op)
        {
            if (op == "OR") return rm.GetString("or_operator");
            if (op == "AND") return rm.GetString("and_operator");
            if (op == "NOT") return rm.GetString("not_operator");
            return op;
        }

        /// <summary>
        /// Inverse of operator_conversion_to_grid, so storage keeps locale-independent keywords
        /// while the grid shows localized text.
        /// </summary>
        string operator_conversion_from_grid(string op)
        {
            if (op == rm.GetString("or_operator")) return "OR";
            if (op == rm.GetString("and_operator")) return "AND";
            if (op == rm.GetString("not_operator")) return "NOT";
            return op;
        }
        /// <summary>
        /// Fills row i from one aggregate: enable checkbox, name, operator combo, and option_max
        /// operand combos. Only the first sa.dates.Count operand cells get values; the rest stay
        /// blank.
        /// </summary>
        private void draw_format(date_aggregate_class sa, int i, StringCollection sc, int option_max)
        {
            gridControlEx1[i, 1].CellType = GridCellTypeName.CheckBox;
            // The checkbox stores the strings "true"/"false". Other methods therefore compare the
            // cell text against both "True" and "true".
            gridControlEx1[i, 1].CheckBoxOptions = new GridCheckBoxCellInfo("true", "false", "", true);
            if (sa.use) gridControlEx1[i, 1].CellValue = "True";
            else gridControlEx1[i, 1].CellValue = "False";

            gridControlEx1[i, 3].CellType = GridCellTypeName.ColorEdit;
            gridControlEx1[i, 2].CellValue = sa.def_name;
            gridControlEx1[i, 3].CellValue = operator_conversion_to_grid(sa.Operator);
            gridControlEx1[i, 3].CellType = GridCellTypeName.ComboBox;
            gridControlEx1[i, 3].ChoiceList = sc;

            // Operand choices hold the day types plus the names of rows above i, so a row can only
            // refer to aggregates defined before it.
            StringCollection sc_selection = get_daytype_ids(i, false, true);

            for (int j = 4; j < (4 + option_max); j++)
            {
                gridControlEx1[i, j].CellType = GridCellTypeName.ComboBox;
                gridControlEx1[i, j].ChoiceList = sc_selection;

                if (j < (4 + sa.dates.Count))
                    gridControlEx1[i, j].CellValue = sa.dates[j - 4];

            }

        }
        /// <summary>
        /// Inserts a blank formatted row at the current row and shifts the rows below it down.
        /// Restriping then fixes their colors.
        /// </summary>
        private void row_insert(object sender, EventArgs e)
        {
            int now = gridControlEx1.CurrentCell.RowIndex;
            if (now >= 1)
            {
                gridControlEx1.Rows.InsertRange(now, 1);
                StringCollection sc = make_operators_options();
                draw_format(new date_aggregate_class(), now, sc, shift_options);
            }
            make_zebla();
        }
        private void row_add(object sender, EventArgs e)
        {
            // Appends after the last row. Since RowCount is never negative, now is always at least
            // 1.
            int now = gridControlEx1.RowCount + 1;
            if (now >= 1)
            {
                gridControlEx1.Rows.InsertRange(now, 1);
                StringCollection sc = make_operators_options();
                draw_format(new date_aggregate_class(), now, sc, shift_options);
            }
            make_zebla();
        }
        /// <summary>
        /// Appends one operand column at the end. shift_options becomes now - 3: for example, with
        /// ColCount 6 the new column is 7, giving 4 operand columns, and its header reads "4".
        /// </summary>
        private void column_insert(object sender, EventArgs e)
        {
            int now = gridControlEx1.ColCount + 1;
            gridControlEx1.Cols.InsertRange(now, 1);
            shift_options = (now - (4) + 1);

            // The covered range of row 0 must be redrawn to span the new column, or the shared
            // header would stop short of it.
            header0_merge_maintainance();

            gridControlEx1[1, now].Text = (now - (4) + 1).ToString();
            gridControlEx1.ColWidths[now] = 160;

            for (int i = 2; i <= gridControlEx1.RowCount; i++)
            {
                StringCollection sc_selection = get_daytype_ids(i, false, true);

                gridControlEx1[i, now].CellType = GridCellTypeName.ComboBox;
                gridControlEx1[i, now].ChoiceList = sc_selection;
                // Existing rows get an empty value in the new column, which every reader skips as
                // a blank operand.
                gridControlEx1[i, now].CellValue = "";
            }

            make_zebla();
        }

        /// <summary>
        /// Merges header row 0 from column 4 to the current last column under one "dayname"
        /// caption.
        /// </summary>
        private void header0_merge_maintainance()
        {
            gridControlEx1.Model.CoveredRanges.Add(GridRangeInfo.Cells(0, 4, 0, gridControlEx1.ColCount));
            gridControlEx1[0, 4].Text = rm.GetString("dayname");
        }
        /// <summary>
        /// Loads the aggregates into the grid and wires the row/column context handlers. rm is
        /// assigned first because every later step reads localized strings through it.
        /// </summary>
        public void set_datagridview_from_singleA(singleA SingleA_, ResourceManager rm_)
        {
            SingleA = SingleA_;
            rm = rm_;

            gridControlEx1.set_rm(rm);
            gridControlEx1.rowaddHandler += row_add;
            gridControlEx1.rowinsertHandler += row_insert;
            gridControlEx1.columninsertHandler += column_insert;

            #region button initialize
            button1.Text = rm.GetString("set");

            #endregion

            date_aggregates da = SingleA.get_date_aggregates();
            shift_options = da.get_members_max();
            list = da.get_members_deep_copy();

            // One extra row because row 1 is a second header row. With 5 aggregates, RowCount is 6
            // and the data sits in rows 2 to 6.
            gridControlEx1.RowCount = (list.Count + 1);
            gridControlEx1.ColCount = (shift_options + default_cols - 1);
            gridControlEx1.Rows.HeaderCount = 1;
            gridControlEx1[0, 0].Text = "No.";
            gridControlEx1[0, 1].Text = rm.GetString("enable");
            gridControlEx1[0, 2].Text = rm.GetString("dateaggregatesname");
            gridControlEx1[0, 3].Text = rm.GetString("operator");
            gridControlEx1[0, 4].Text = rm.GetString("dayname");
            gridControlEx1.ColWidths[1] = 50;
            gridControlEx1.ColWidths[2] = 140;
            gridControlEx1.ColWidths[3] = 60;

            header0_merge_maintainance();

            // These four ranges merge rows 0 and 1 vertically for the fixed columns. Only the
            // operand columns use row 1, for their ordinal numbers.
            gridControlEx1.Model.CoveredRanges.Add(GridRangeInfo.Cells(0, 0, 1, 0));
            gridControlEx1.Model.CoveredRanges.Add(GridRangeInfo.Cells(0, 1, 1, 1));
            gridControlEx1.Model.CoveredRanges.Add(GridRangeInfo.Cells(0, 2, 1, 2));
            gridControlEx1.Model.CoveredRanges.Add(GridRangeInfo.Cells(0, 3, 1, 3));

            for (int i = 0; i < shift_options; i++)
            {
                gridControlEx1[1, 4 + i].Text = (i + 1).ToString();
                gridControlEx1.ColWidths[4 + i] = 160;
            }

            //###########################################
            //Save&Load Column Width
            SGW = new SaveGridControlWidth("dateaggregate", gridControlEx1, 160, 50, 50, 140, 60);
            // Runs after the default widths are assigned, so whatever widths it applies replace
            // those defaults.
            SGW.Load();
            //###########################################
            StringCollection sc = make_operators_options();
            for (int i = 2; i <= gridControlEx1.RowCount; i++)
            {
                // Grid row i maps to list index i - 2 because the data starts after the two header
                // rows.
                draw_format(list[i - 2], i, sc, shift_options);
            }

            make_zebla();
            // Freezes the enable, name and operator columns and the first header row so they stay
            // in view while scrolling.
            gridControlEx1.Cols.FrozenCount = 3;
            gridControlEx1.Rows.FrozenCount = 1;


        }
        /// <summary>
        /// Evaluates the dates for one grid row. The first non-null operand starts the set, and
        /// later operands are unioned, or intersected when the operator is AND. A unary operator is
        /// then applied to the result. loop_cnts counts recursion depth through name references,
        /// and passing 10 throws, which gridControlEx1_CellClick reports as a cyclic reference.
        /// </summary>
        private SortedSet<DateTime> calc_Set(int row, int loop_cnts)
        {
            if (loop_cnts > 10)
                throw new Exception("cyclic_reference");

            SortedSet<DateTime> rval = null;

            string match = "";

            // A negative row returns null. Both calc_Set overloads treat null as 'no dates' rather
            // than an empty set.
            if (row < 0)
                return rval;

            if (gridControlEx1[row, 3].CellValue != null)
                match = gridControlEx1[row, 3].CellValue.ToString();

            for (int i = 4; i <= gridControlEx1.ColCount; i++)
            {
                if (gridControlEx1[row, i].CellValue != null)
                {
                    if (rval == null)
                        rval = calc_Set(gridControlEx1[row, i].CellValue.ToString(), row, loop_cnts + 1);
                    else
                    {
                        // Later operands are resolved starting from the row above and read through
                        // Text, while the first operand starts from this row and reads CellValue.
                        SortedSet<DateTime> working_work = calc_Set(gridControlEx1[row, i].Text, row - 1, loop_cnts + 1);
                        if (working_work != null)
                        {
                            if (match != rm.GetString("and_operator"))
                                rval.UnionWith(working_work);
                            else
                                rval.IntersectWith(working_work);
                        }
                    }
                }
            }

            //###########################
            // unary operator processing
            //###########################

            if (rval == null)
                return null;

            // NOT returns every day in alldays that is missing from the combined set.
            if (match == rm.GetString("not_operator"))
            {
                SortedSet<DateTime> all_date = SingleA.get_date_objects().get_property_datetime(rm.GetString("alldays"));
                all_date.ExceptWith(rval);
                rval = all_date;
            }
            else if ((match.Contains("+")) || (match.Contains("-")))
            {
                SortedSet<DateTime> all_date = SingleA.get_date_objects().get_property_datetime(rm.GetString("alldays"));
                SortedSet<DateTime> offset_work = new SortedSet<DateTime>();
                foreach (DateTime item in rval)
                {
                    int offset = 0;
                    int.TryParse(match, out offset);
                    offset_work.Add(item.AddDays(offset));
                }
                offset_work.IntersectWith(all_date);
                rval = offset_work;
            }
            else if (match.Contains("Rep"))
            {
                int i_cnt;
                // "Rep7" parses to 7. A count that fails to parse becomes 0 and yields an empty
                // set instead of dividing by zero below.
                int.TryParse(match.Substring("Rep".Length), out i_cnt);
                if (i_cnt == 0)
                {
                    rval = new SortedSet<DateTime>();
                    return rval;
                }
                SortedSet<DateTime> all_date = SingleA.get_date_objects().get_property_datetime(rm.GetString("alldays"));
                // Each date is repeated every i_cnt days enough times to cover the whole range.
                // With 30 days and Rep7, tt is 4, giving shifts of 0, 7, 14, 21 and 28 days, and
                // the intersection trims anything past the range.
                int tt = all_date.Count / i_cnt;
                SortedSet<DateTime> rval2 = new SortedSet<DateTime>();
                for (int i = 0; i <= tt; i++)
                {
                    foreach (DateTime item in rval)
                    {
                        DateTime now = item.AddDays(i * i_cnt);
                        rval2.Add(now);
                    }
                }
                rval2.IntersectWith(all_date);
                rval = rval2;
            }

            return rval;
        }

        /// <summary>
        /// Resolves one operand name. The search runs upward from row to 0, and the first enabled
        /// row whose name matches is evaluated recursively. If no row matches, the name is looked
        /// up as a day type. An empty name returns null so the caller skips it.
        /// </summary>
        private SortedSet<DateTime> calc_Set(string s, int row, int loop_cnts)
        {
            if (s == "") return null;

            for (int i = row; i >= 0; i--)
            {
                // Disabled rows are ignored, so a name that only a disabled row defines falls
                // through to the day-type lookup.
                bool b = (gridControlEx1[i, 1].Text == "True") || (gridControlEx1[i, 1].Text == "true");
                if (gridControlEx1[i, 2].CellValue != null)
                {
                    if (b)
                    {
                        string item = gridControlEx1[i, 2].CellValue.ToString();
                        if (s == item)
                            return calc_Set(i, loop_cnts);
                    }
                }
            }

            SortedSet<DateTime> rval = SingleA.get_date_objects().get_property_datetime(s);
            if (rval == null)
            {
                // An unknown name is reported and treated as an empty set, so evaluation continues
                // instead of failing.
                MessageBox.Show(rm.GetString("cannotfind") + " " + s);
                return new SortedSet<DateTime>();
            }

            return rval;
        }

        /// <summary>
        /// Builds the choices a row's operand cells may hold: an optional empty entry, the active
        /// day types, and then aggregate names. When initialize is true, the names come from the
        /// stored aggregates. Otherwise they are the non-empty names in grid rows 2 up to row - 1.
        /// row is clamped to RowCount first.
        /// </summary>
        private StringCollection get_daytype_ids(int row, bool initialize, bool add_empty = false)
        {

            if (form2 == null)
            {
                StringCollection r0 = new StringCollection();
                return r0;
            }


            StringCollection sc = new StringCollection();
            if (add_empty)
                sc.Add("");
            SingleA.get_date_objects().get_active_day_collections(sc);

            if (row > gridControlEx1.RowCount)
                row = gridControlEx1.RowCount;



            if (initialize)
            {
                foreach (var item in SingleA.get_date_aggregates().members)
                {
                    sc.Add(item.def_name);
                }

            }
            else
            {
                for (int i = 2; i < row; i++)
                {
                    if (gridControlEx1[i, 2].CellValue != null)
                    {
                        if (gridControlEx1[i, 2].CellValue.ToString() != "")
                            sc.Add(gridControlEx1[i, 2].CellValue.ToString());
                    }
                }
            }

            return sc;
        }

        /// <summary>
        /// Checks every data row in order and stops at the first error: it paints that row's header
        /// red, shows a message numbered i - 1, and returns false. Enabled rows need a non-blank
        /// name that is unique among enabled rows and isn't an active day name. Their operands must
        /// appear in get_daytype_ids for that row. They also need at least one non-blank operand. A
        /// row that passes has its header color restored.
        /// </summary>
        private bool check_data_gridview()
        {
            Color old_color = gridControlEx1[0, 0].BackColor;
            SortedSet<string> auxiliary = new SortedSet<string>();

            for (int i = 2; i <= gridControlEx1.RowCount; i++)
            {
                bool enable = (gridControlEx1[i, 1].CellValue.ToString() == "True" || gridControlEx1[i, 1].CellValue.ToString() == "true");
                // Whitespace is removed from the name before every comparison, so "A B" and "AB"
                // count as duplicates.
                string name = gridControlEx1[i, 2].Text.RemoveWhitespace();
                if (enable && (name == ""))
                {
                    gridControlEx1[i, 0].BackColor = Color.Red;
                    MessageBox.Show("(" + (i - 1).ToString() + ")" + rm.GetString("name_sb_set"));
                    return false;
                }
                if (enable)
                {
                    if (auxiliary.Contains(name))
                    {
                        gridControlEx1[i, 0].BackColor = Color.Red;
                        MessageBox.Show("(" + (i - 1).ToString() + ")" + name + ":" + rm.GetString("duplicateddayaggregatename"));
                        return false;
                    }
                    else
                        auxiliary.Add(name);

                    if (SingleA.get_date_objects().get_active_days_set().Contains(name))
                    {
                        gridControlEx1[i, 0].BackColor = Color.Red;
                        MessageBox.Show("(" + (i - 1).ToString() + ")" + name + ":" + rm.GetString("duplicateddatename"));
                        return false;
                    }
                }
                // Choices are built without the empty entry, since blank operands are skipped
                // before the lookup.
                StringCollection sc = get_daytype_ids(i, false, false);



                bool ng = false;
                for (int j = 4; j <= gridControlEx1.ColCount; j++)
                {
                    string day = gridControlEx1[i, j].Text.RemoveWhitespace();
                    if (day == "")
                        continue;
                    ng = true;
                    if (enable)
                    {
                        if (!sc.Contains(day))
                        {
                            gridControlEx1[i, 0].BackColor = Color.Red;
                            MessageBox.Show("(" + (i - 1).ToString() + ")" + rm.GetString("invalid_day_type_in_date_aggregates") + day);
                            return false;
                        }
                    }
                }
                if (enable && !ng)
                {
                    gridControlEx1[i, 0].BackColor = Color.Red;
                    MessageBox.Show("(" + (i - 1).ToString() + ")" + rm.GetString("atleastonedaydefrequired"));
                    return false;
                }

                gridControlEx1[i, 0].BackColor = old_color;

            }
            return true;

        }
        /// <summary>
        /// Runs only after validation passes. It rebuilds the list from every row, disabled ones
        /// included, with operators converted back to keywords and blank operands dropped. It then
        /// replaces the stored members and tells form2 to refresh.
        /// </summary>
        private void save_data_grid()
        {

            if (!check_data_gridview())
                return;

            list = new List<date_aggregate_class>();

            for (int i = 2; i <= gridControlEx1.RowCount; i++)
            {
                string _enable = gridControlEx1[i, 1].Text.RemoveWhitespace();
                bool enable = ((_enable == "True") || (_enable == "true"));
                string name = gridControlEx1[i, 2].Text.RemoveWhitespace();
                string Operator = operator_conversion_from_grid(gridControlEx1[i, 3].CellValue.ToString().Trim());
                List<string> sl = new List<string>();
                for (int j = 4; j <= gridControlEx1.ColCount; j++)
                {
                    string day = gridControlEx1[i, j].Text.RemoveWhitespace();
                    if (day == "")
                        continue;
                    sl.Add(day);
                }

                date_aggregate_class da = new date_aggregate_class(Operator, sl, name, enable);
                list.Add(da);
            }
            SingleA.get_date_aggregates().set_members(list);
            form2.update_date_aggregates();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            save_data_grid();
        }

        /// <summary>
        /// Clicks on data rows evaluate that row and show the result in the side panel. Clicks on
        /// the two header rows are ignored.
        /// </summary>
        private void gridControlEx1_CellClick(object sender, GridCellClickEventArgs e)
        {

            if (e.RowIndex >= 2)
            {
                userControl31.Visible = true;
                int target_row = e.RowIndex;
                SortedSet<DateTime> su = null;
                try
                {
                    su = calc_Set(target_row, 0);
                }
                catch (Exception)
                {
                    MessageBox.Show(rm.GetString("cyclic_reference"));
                }

                if (su == null)
                    su = new SortedSet<DateTime>();

                // SortedSet enumerates in ascending order, so the list handed to select_dates is
                // sorted.
                List<DateTime> dl = new List<DateTime>();
                foreach (DateTime item in su)
                {
                    dl.Add(item);
                }

                string name = "";
                if (gridControlEx1[target_row, 2].CellValue != null)
                    name = gridControlEx1[target_row, 2].CellValue.ToString();
                userControl31.select_dates(dl, SingleA.get_date_objects().get_datetime("StartDisplayDate"), SingleA.get_date_objects().get_datetime("FinishDate"), name);
            }


        }

        /// <summary>
        /// Rebuilds an operand column's choice list just before its dropdown opens, so names
        /// entered in rows above since formatting are offered.
        /// </summary>
        private void gridControlEx1_CurrentCellShowingDropDown(object sender, GridCurrentCellShowingDropDownEventArgs e)
        {
            GridControlBase gridBase = sender as GridControlBase;
            if (gridBase != null)
            {
                GridCurrentCell cell = gridBase.CurrentCell;
                GridCellRendererBase renderer = cell.Renderer;
                if (cell.ColIndex >= 4)
                {
                    gridControlEx1[cell.RowIndex, cell.ColIndex].ChoiceList = get_daytype_ids(cell.RowIndex, false, true);
                }
            }
        }

        /// <summary>
        /// Persists the current column widths; SGW must already be created by
        /// set_datagridview_from_singleA.
        /// </summary>
        public void Save()
        {
            SGW.Save();
        }

        /// <summary>
        /// Disposes designer-owned components before the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. The right panel is fixed-width and holds the date preview, hidden
        /// until a row is clicked. The left side splits into a fixed top strip holding the set
        /// button and the grid below it. Cells enter edit mode on double-click.
        /// </summary>
        private void InitializeComponent()
        {
            GridBaseStyle gridBaseStyle1 = new GridBaseStyle();
            GridBaseStyle gridBaseStyle2 = new GridBaseStyle();
            GridBaseStyle gridBaseStyle3 = new GridBaseStyle();
            GridBaseStyle gridBaseStyle4 = new GridBaseStyle();
            GridCellInfo gridCellInfo1 = new GridCellInfo();
            GridCellInfo gridCellInfo2 = new GridCellInfo();
            this.splitContainer1 = new SplitContainer();
            this.splitContainer2 = new SplitContainer();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.button1 = new Button();
            this.gridControlEx1 = new GridControlEx();
            this.userControl31 = new UserControl3();
            ((ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((ISupportInitialize)(this.gridControlEx1)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.FixedPanel = FixedPanel.Panel2;
            this.splitContainer1.Location = new Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer2);
            this.splitContainer1.Panel2.Controls.Add(this.userControl31);
            this.splitContainer1.Size = new Size(632, 552);
            this.splitContainer1.SplitterDistance = 483;
            this.splitContainer1.TabIndex = 0;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = DockStyle.Fill;
            this.splitContainer2.FixedPanel = FixedPanel.Panel1;
            this.splitContainer2.Location = new Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = Orientation.Horizontal;
            this.splitContainer2.Panel1.Controls.Add(this.tableLayoutPanel1);
            this.splitContainer2.Panel2.Controls.Add(this.gridControlEx1);
            this.splitContainer2.Size = new Size(483, 552);
            this.splitContainer2.SplitterDistance = 33;
            this.splitContainer2.TabIndex = 0;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 80F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Controls.Add(this.button1, 0, 0);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new Size(483, 33);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // button1
            // 
            this.button1.Dock = DockStyle.Fill;
            this.button1.Location = new Point(3, 3);
            this.button1.Name = "button1";
            this.button1.Size = new Size(74, 27);
            this.button1.TabIndex = 0;
            this.button1.Text = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // gridControlEx1
            // 
            this.gridControlEx1.ActivateCurrentCellBehavior = GridCellActivateAction.DblClickOnCell;
            this.gridControlEx1.AllowDragSelectedRows = true;
            gridBaseStyle1.Name = "Header";
            gridBaseStyle1.StyleInfo.Borders.Bottom = new GridBorder(GridBorderStyle.None);
            gridBaseStyle1.StyleInfo.Borders.Left = new GridBorder(GridBorderStyle.None);
            gridBaseStyle1.StyleInfo.Borders.Right = new GridBorder(GridBorderStyle.None);
            gridBaseStyle1.StyleInfo.Borders.Top = new GridBorder(GridBorderStyle.None);
            gridBaseStyle1.StyleInfo.CellType = "Header";
            gridBaseStyle1.StyleInfo.Font.Bold = true;
            gridBaseStyle1.StyleInfo.Interior = new Syncfusion.Drawing.BrushInfo(Syncfusion.Drawing.GradientStyle.Vertical, Color.FromArgb(203, 199, 184), Color.FromArgb(238, 234, 216));
            gridBaseStyle1.StyleInfo.VerticalAlignment = GridVerticalAlignment.Middle;
            gridBaseStyle2.Name = "Standard";
            gridBaseStyle2.StyleInfo.Font.Facename = "Tahoma";
            gridBaseStyle2.StyleInfo.Interior = new Syncfusion.Drawing.BrushInfo(SystemColors.Window);
            gridBaseStyle3.Name = "Column Header";
            gridBaseStyle3.StyleInfo.BaseStyle = "Header";
            gridBaseStyle3.StyleInfo.HorizontalAlignment = GridHorizontalAlignment.Center;
            gridBaseStyle4.Name = "Row Header";
            gridBaseStyle4.StyleInfo.BaseStyle = "Header";
            gridBaseStyle4.StyleInfo.HorizontalAlignment = GridHorizontalAlignment.Center;
            gridBaseStyle4.StyleInfo.Interior = new Syncfusion.Drawing.BrushInfo(Syncfusion.Drawing.GradientStyle.Horizontal, Color.FromArgb(203, 199, 184), Color.FromArgb(238, 234, 216));
            this.gridControlEx1.BaseStylesMap.AddRange(new GridBaseStyle[] {
            gridBaseStyle1,
            gridBaseStyle2,
            gridBaseStyle3,
            gridBaseStyle4});
            this.gridControlEx1.Dock = DockStyle.Fill;
            gridCellInfo1.Col = -1;
            gridCellInfo1.Row = -1;
            gridCellInfo1.StyleInfo.HorizontalAlignment = GridHorizontalAlignment.Center;
            gridCellInfo1.StyleInfo.VerticalAlignment = GridVerticalAlignment.Middle;
            gridCellInfo2.Col = 0;
            gridCellInfo2.Row = 0;
            gridCellInfo2.StyleInfo.HorizontalAlignment = GridHorizontalAlignment.Center;
            this.gridControlEx1.GridCells.AddRange(new GridCellInfo[] {
            gridCellInfo1,
            gridCellInfo2});
            this.gridControlEx1.HorizontalThumbTrack = true;
            this.gridControlEx1.Location = new Point(0, 0);
            this.gridControlEx1.Name = "gridControlEx1";
            this.gridControlEx1.ResizeColsBehavior = GridResizeCellsBehavior.ResizeAll | GridResizeCellsBehavior.InsideGrid | GridResizeCellsBehavior.OutlineHeaders | GridResizeCellsBehavior.OutlineBounds;
            this.gridControlEx1.SelectCellsMouseButtonsMask = MouseButtons.Left;
            this.gridControlEx1.SerializeCellsBehavior = GridSerializeCellsBehavior.SerializeIntoCode;
            this.gridControlEx1.Size = new Size(483, 515);
            this.gridControlEx1.SmartSizeBox = false;
            this.gridControlEx1.TabIndex = 0;
            this.gridControlEx1.Text = "gridControlEx1";
            this.gridControlEx1.UseRightToLeftCompatibleTextBox = true;
            this.gridControlEx1.VerticalThumbTrack = true;
            this.gridControlEx1.CurrentCellShowingDropDown += new GridCurrentCellShowingDropDownEventHandler(this.gridControlEx1_CurrentCellShowingDropDown);
            this.gridControlEx1.CellClick += new GridCellClickEventHandler(this.gridControlEx1_CellClick);
            // 
            // userControl31
            // 
            this.userControl31.Dock = DockStyle.Fill;
            this.userControl31.Location = new Point(0, 0);
            this.userControl31.Name = "userControl31";
            this.userControl31.Size = new Size(145, 552);
            this.userControl31.TabIndex = 0;
            this.userControl31.Visible = false;
            // 
            // UserControl5
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "UserControl5";
            this.Size = new Size(632, 552);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            ((ISupportInitialize)(this.gridControlEx1)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
