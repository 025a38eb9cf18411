/*
 * Hosts one Syncfusion grid and three buttons and sets them up in one of three modes, chosen by
 * which set_datagridview_from_singleA overload is called: a staff-by-task checkbox matrix (with a
 * Form4), an editor for task aggregates (with a Form8), or an editor for Excel export pages (with
 * Form8, Form1 and the excel_import flag). Each overload stores the shared rm, SingleA and form
 * references, fills a working list from SingleA and draws it into the grid with draw_update or a
 * draw_format overload. Rows 0 and 1 are headers, so grid row i stands for list item i - 2. Grid
 * insert handlers add rows or columns in the active mode, and button1 reads the grid back into the
 * matching list and hands it to SingleA or the owning form. SaveGridControlWidth reloads stored
 * column widths after each layout, and Save writes them back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Collections.Specialized;
using System.Resources;
using System.Drawing;
using ExtensionMethods;

namespace WindowsFormsApplication1
{
    public partial class UserControlEx : UserControl
    {
        /// <summary>
        /// Source of every localized header, caption and operator name;
        /// operator_conversion_from_grid also compares cell text against it, so it must be set
        /// before any grid text is converted.
        /// </summary>
        ResourceManager rm;
        public UserControlEx()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Data source passed into each setup overload; read when the grid is filled and written to
        /// by the Excel and aggregate save paths.
        /// </summary>
        singleA SingleA;

        /// <summary>
        /// Column-width store, created after each layout under a per-mode key ("staff_task",
        /// "taskaggregate", "excel_export"); it is null until a setup method or update_reference
        /// runs, so Save needs one of them first.
        /// </summary>
        SaveGridControlWidth SGW;
        /// <summary>
        /// Number of item/type column pairs in Excel mode; 10 pairs starting at column 4 fill
        /// columns 4 through 23, which is why that mode sets ColCount to 23.
        /// </summary>
        const int subcolumns = 10;
        /// <summary>
        /// Working task aggregates for aggregate mode; filled at setup and replaced wholesale by
        /// save_data_grid.
        /// </summary>
        List<task_aggregate_class> list = new List<task_aggregate_class>();
        /// <summary>
        /// Staff entries for staff mode; grid row i shows listS[i - 2], and save_data_grid_form4
        /// writes back by the same index.
        /// </summary>
        List<staff_property> listS = new List<staff_property>();
        /// <summary>
        /// Export pages for Excel mode; row inserts and appends mirror into this list so row i
        /// keeps matching item i - 2, which column_insert relies on when it asks each row's page
        /// for its subtype choices.
        /// </summary>
        List<excel_export_page> list_excel_page = new List<excel_export_page>();
        Form1 form1;
        /// <summary>
        /// A non-null form4 selects the staff save path in button1_Click.
        /// </summary>
        Form4 form4;
        /// <summary>
        /// When set, this limits the operator choices to OR, supplies the task definitions for
        /// member combos and is notified after an aggregate save.
        /// </summary>
        Form8 form8;
        Form8 excel_imports;
        /// <summary>
        /// Number of member columns from column 6 onward in aggregate mode; column_insert
        /// recomputes it as ColCount - 5, so ColCount 9 gives 4 (columns 6 to 9).
        /// </summary>
        int phase_options;
        /// <summary>
        /// Set only by the Excel overload; it routes row_insert, row_add, column_insert and
        /// button1_Click to their Excel branches.
        /// </summary>
        bool excel_import = false;
        /// <summary>
        /// Stripes one row over columns 1 to ColCount, leaving the row-header column alone: even
        /// rows light yellow, odd rows white, so row 2 is yellow and row 3 white. Only the
        /// staff-mode draw_update uses it; the other modes call the grid's own make_zebla.
        /// </summary>
        void make_zebla(int i)
        {
            for (int a = 1; a <= gridControlEx1.ColCount; a++)
            {
                if (i % 2 == 0)
                {
                    gridControlEx1[i, a].BackColor = Color.LightYellow;
                }
                else
                {
                    gridControlEx1[i, a].BackColor = Color.White;
                }
            }
        }
        /// <summary>
        /// Reacts only to task or staff-property changes and needs form4, so it applies to staff
        /// mode only. It pulls fresh tasks and staff from form4 and redraws. The width store is
        /// then rebuilt and loaded, so stored widths override the 120-pixel task widths draw_update
        /// sets.
        /// </summary>
        public void update_reference(ChangedSource cs)
        {
            if (cs == ChangedSource.TaskObjectChange || cs == ChangedSource.StaffPropertyChange)
            {
                var active_task_objects = form4.get_active_task_object();
                listS = form4.get_staff_properties();
                draw_update(active_task_objects);
                SGW = new SaveGridControlWidth("staff_task", gridControlEx1, 120, 50, 160);
                SGW.Load();
            }
        }
        /// <summary>
        /// Lays out the staff-by-task matrix. Column 1 holds staff names, and task k gets column 2
        /// + k. Row 0 holds task names, row 1 a color swatch, and staff start at row 2. With 3
        /// tasks and 4 staff, ColCount = 4 and RowCount = 5, so tasks fill columns 2 to 4 and staff
        /// fill rows 2 to 5.
        /// </summary>
        public void draw_update(List<task_object> active_task_objects)
        {
            gridControlEx1.ColCount = active_task_objects.Count + 1;
            gridControlEx1.RowCount = listS.Count + 1;

            for (int i = 0; i <= 1; i++)
            {
                // Merges rows 0 and 1 in columns 0 and 1, so the number and staff-name headers
                // span both header rows while task columns use row 1 for the color swatch.
                gridControlEx1.Model.CoveredRanges.Add(Syncfusion.Windows.Forms.Grid.GridRangeInfo.Cells(0, i, 1, i));
            }
            for (int i = 0; i < active_task_objects.Count; i++)
            {
                gridControlEx1[0, 2 + i].Text = active_task_objects[i].def_name;
                gridControlEx1.ColWidths[2 + i] = 120;
                // FromHtml throws on a color string it cannot parse; the catch paints the swatch
                // mostly opaque black (alpha 228) instead of aborting the redraw.
                try
                {                    
                    gridControlEx1[1, 2 + i].BackColor = ColorTranslator.FromHtml(active_task_objects[i].color);
                }
                catch
                {
                    gridControlEx1[1, 2 + i].BackColor = Color.FromArgb(228, Color.Black);
                }

                for (int j = 2; j <= gridControlEx1.RowCount + 1; j++)
                {
                    // The checkboxes store the literal strings "true" and "false", which
                    // save_data_grid_form4 tests for.
                    gridControlEx1[j, 2 + i].CellType = Syncfusion.Windows.Forms.Grid.GridCellTypeName.CheckBox;
                    gridControlEx1[j, 2 + i].CheckBoxOptions = new Syncfusion.Windows.Forms.Grid.GridCheckBoxCellInfo("true", "false", "", true); ;
                }
            }

            for (int i = 2; (i < listS.Count + 2 && i <= gridControlEx1.RowCount + 1); i++)
            {
                gridControlEx1[i, 1].CellValue = listS[i - 2].def_name;
                for (int j = 0; j < active_task_objects.Count; j++)
                {
                    var name = active_task_objects[j].def_name;
                    // A box is checked when the staff member's task set contains the task's
                    // def_name, so the match is by name only.
                    if (listS[i - 2].tasks.Contains(name))
                    {
                        gridControlEx1[i, 2 + j].CellValue = "true";
                    }
                    else
                    {
                        gridControlEx1[i, 2 + j].CellValue = "false";
                    }
                }
                make_zebla(i);
            }
        }
        /// <summary>
        /// Sets up staff mode. Row and column insertion and row drag are disabled so grid rows stay
        /// aligned with listS. Header text and the name-column width are set before draw_update,
        /// and stored widths load after it so they win. Freezing one row and one column keeps names
        /// and headers visible, and the enabled command stack records edits.
        /// </summary>
        public void set_datagridview_from_singleA(singleA SingleA_, ResourceManager rm_, Form4 form4_)
        {
            rm = rm_;
            SingleA = SingleA_;
            form4 = form4_;
            gridControlEx1.set_rm(rm);
            gridControlEx1.set_columninsert_disable();
            gridControlEx1.set_rowinsert_disable();
            gridControlEx1.disable_row_drag_and_drop();

            staff_properties staff_task = SingleA.get_staff_properties();
            gridControlEx1.Rows.HeaderCount = 1;
            listS = staff_task.get_members_deep_copy();
            button1.Text = rm.GetString("set");
            button2.Hide();
            button3.Hide();
            gridControlEx1[0, 1].Text = rm.GetString("staffnamename");
            gridControlEx1.ColWidths[1] = 160;
            var active_task_objects = SingleA.get_task_objects().get_active_task_objects();
            draw_update(active_task_objects);

            SGW = new SaveGridControlWidth("staff_task", gridControlEx1, 120, 50, 160);
            SGW.Load();

            gridControlEx1.Cols.FrozenCount = 1;
            gridControlEx1.Rows.FrozenCount = 1;
            gridControlEx1.CommandStack.Enabled = true;

            gridControlEx1.TableStyle.HorizontalAlignment = Syncfusion.Windows.Forms.Grid.GridHorizontalAlignment.Center;
            gridControlEx1.TableStyle.VerticalAlignment = Syncfusion.Windows.Forms.Grid.GridVerticalAlignment.Middle;
        }
        /// <summary>
        /// For each staff row, collects the header text of every task column whose value reads
        /// "true" or "True" into a sorted set and replaces that entry's tasks with it. The whole
        /// listS then goes to form4. Row i updates listS[i - 2], so the rows must still be in listS
        /// order.
        /// </summary>
        public void save_data_grid_form4()
        {
            for (int i = 2; i <= gridControlEx1.RowCount; i++)
            {
                var name = gridControlEx1[i, 1].Text.RemoveWhitespace();
                SortedSet<string> hs = new SortedSet<string>();                
                for (int j = 2; (j <= gridControlEx1.ColCount); j++)
                {
                    var shift_name = gridControlEx1[0, j].Text;
                    var str = gridControlEx1[i, j].CellValue.ToString();
                    if (str == "true" || str == "True")
                    {
                        hs.Add(shift_name);
                    }
                }
                listS[i - 2].tasks = hs;
            }
            form4.set_staff_tasks(listS);
        }
        /// <summary>
        /// Offers OR, AND and NOT when form8 is null, and only OR once form8 is set, as it is in
        /// aggregate mode.
        /// </summary>
        public StringCollection make_operator_options(ResourceManager rm)
        {
            StringCollection sc = new StringCollection();
            if (form8 == null)
            {                
                sc.Add(rm.GetString("or_operator"));
                sc.Add(rm.GetString("and_operator"));
                sc.Add(rm.GetString("not_operator"));
            }
            else
            {
                sc.Add(rm.GetString("or_operator"));
            }
            return sc;
        }
        /// <summary>
        /// Turns a stored operator code into its localized display text; only "OR" and "NOT" are
        /// mapped, and any other code shows as an empty cell.
        /// </summary>
        string operator_conversion_to_grid(string op)
        {
            if (op == "OR")
            {
                return rm.GetString("or_operator");
            }
            else if (op == "NOT")
            {
                return rm.GetString("not_operator");
            }
            else
            {
                return "";
            }
        }
        /// <summary>
        /// Reverses the display mapping by comparing cell text with rm's strings, so it depends on
        /// the same culture used when drawing; unrecognized or empty text returns "".
        /// </summary>
        string operator_conversion_from_grid(string op)
        {
            if (op == rm.GetString("or_operator"))
            {
                return "OR";
            }
            else if (op == rm.GetString("and_operator"))
            {
                return "AND";
            }
            else if (op == rm.GetString("not_operator"))
            {
                return "NOT";
            }
            else
            {
                return "";
            }
        }
        /// <summary>
        /// Inserts a blank row above the current cell. In aggregate mode the row is drawn from a
        /// default task_aggregate_class with the current phase_options member columns, and list is
        /// left alone because save_data_grid rebuilds it from every row. In Excel mode a new page
        /// goes into list_excel_page at index - 2 to keep rows aligned with pages.
        /// </summary>
        private void row_insert(object sender, EventArgs e)
        {
            var index = gridControlEx1.CurrentCell.RowIndex;
            if (index >= 1)
            {
                gridControlEx1.Rows.InsertRange(index, 1);
                if (!excel_import)
                {
                    var select_operator_cell = make_operator_options(rm);
                    var select_def_cell = make_task_primitive_options(rm);

                    var sa = new task_aggregate_class();
                    draw_format(sa, index, select_operator_cell, select_def_cell, phase_options);
                }
                else
                {
                    var page = new excel_export_page();
                    list_excel_page.Insert(index - 2, page);
                    draw_format(page, index);
                }
            }
            gridControlEx1.make_zebla(false);
        }
        /// <summary>
        /// Works like row_insert but appends after the last row. With RowCount 5 the new row
        /// becomes row 6, and in Excel mode the appended page becomes item 4, keeping row i matched
        /// to item i - 2.
        /// </summary>
        private void row_add(object sender, EventArgs e)
        {
            var index = (gridControlEx1.RowCount + 1);
            if (index >= 1)
            {
                gridControlEx1.Rows.InsertRange(index, 1);
                if (!excel_import)
                {

                    var select_operator_cell = make_operator_options(rm);
                    var select_def_cell = make_task_primitive_options(rm);

                    var sa = new task_aggregate_class();
                    draw_format(sa, index, select_operator_cell, select_def_cell, phase_options);
                }
                else
                {
                    var page = new excel_export_page();
                    list_excel_page.Add(page);
                    draw_format(page, index);
                }
            }
            gridControlEx1.make_zebla(false);
        }
        private void column_insert(object sender, EventArgs e)
        {
            column_insert();
        }
        /// <summary>
        /// Appends at the right edge. Aggregate mode adds one member column: ColCount 8 gives index
        /// 9, phase_options 4 and header "4", and every data row gets a blank task combo. Excel
        /// mode adds a value/type pair, merges its row-0 header and fills the type column with each
        /// row's subtype choices from list_excel_page[i - 2].
        /// </summary>
        private void column_insert()
        {
            var index = (gridControlEx1.ColCount + 1);
            if (!excel_import)
            {
                gridControlEx1.Cols.InsertRange(index, 1);
                // Updating phase_options here makes rows inserted later also get a combo in the
                // new column.
                phase_options = gridControlEx1.ColCount - 5;

                var select_def_cell = make_task_primitive_options(rm);
                gridControlEx1[1, index].Text = ((index - 6 + 1)).ToString();
                gridControlEx1.ColWidths[index] = 160;
                for (int i = 2; i <= gridControlEx1.RowCount; i++)
                {
                    gridControlEx1[i, index].CellType = Syncfusion.Windows.Forms.Grid.GridCellTypeName.ComboBox;
                    gridControlEx1[i, index].ChoiceList = select_def_cell;
                    gridControlEx1[i, index].CellValue = "";
                }
            }
            else
            {
                gridControlEx1.Cols.InsertRange(index, 2);
                gridControlEx1.Model.CoveredRanges.Add(Syncfusion.Windows.Forms.Grid.GridRangeInfo.Cells(0, index, 0, index + 1));
                gridControlEx1[0, index].Text = rm.GetString("item");
                gridControlEx1[1, index].Text = rm.GetString("value");
                gridControlEx1[1, index + 1].Text = rm.GetString("type");
                for (int i = 2; i <= gridControlEx1.RowCount; i++)
                {
                    var select_subtype_cell = list_excel_page[i - 2].get_sub_type_string_collection(rm, true);
                    gridControlEx1[i, index + 1].CellType = Syncfusion.Windows.Forms.Grid.GridCellTypeName.ComboBox;
                    gridControlEx1[i, index + 1].ChoiceList = select_subtype_cell;
                }

            }
            gridControlEx1.make_zebla(false);
        }

        /// <summary>
        /// Builds the member choices: a leading empty entry so a cell can be left blank, then
        /// form8's active task definitions. form8 must be set. check_data_gridview validates member
        /// cells against this same list, so blank cells pass.
        /// </summary>
        public StringCollection make_task_primitive_options(ResourceManager rm)
        {
            StringCollection shift_defs = new StringCollection();
            shift_defs.Add("");
            var defs = form8.get_active_task_defs();
            foreach (var def in defs)
            {
                shift_defs.Add(def);
            }
            return shift_defs;
        }
        /// <summary>
        /// Writes one aggregate into row i. Column 1 is the use checkbox, 2 the name, 3 a color
        /// editor, 4 the label and 5 an operator combo, followed by shift_options member combos
        /// from column 6. Members past shift_options are not shown, and combos past the member
        /// count stay empty. Use is written as "True"/"False", and both savers accept either
        /// capitalization.
        /// </summary>
        void draw_format(task_aggregate_class sa, int i, StringCollection sc, StringCollection shift_defs, int shift_options)
        {
            gridControlEx1[i, 1].CellType = Syncfusion.Windows.Forms.Grid.GridCellTypeName.CheckBox;
            gridControlEx1[i, 1].CheckBoxOptions = new Syncfusion.Windows.Forms.Grid.GridCheckBoxCellInfo("true", "false", "", true); ;
            if (sa.use)
            {
                gridControlEx1[i, 1].CellValue = "True";
            }
            else
            {
                gridControlEx1[i, 1].CellValue = "False";
            }
            gridControlEx1[i, 3].CellType = Syncfusion.Windows.Forms.Grid.GridCellTypeName.ColorEdit;
            
            gridControlEx1[i, 2].CellValue = sa.def_name;
            gridControlEx1[i, 3].CellValue = sa.color;
            gridControlEx1[i, 4].CellValue = sa.label;
            gridControlEx1[i, 5].CellValue = operator_conversion_to_grid(sa.Operator);
            gridControlEx1[i, 5].CellType = Syncfusion.Windows.Forms.Grid.GridCellTypeName.ComboBox;
            gridControlEx1[i, 5].ChoiceList = sc;

            for (int j = 6; j < (6 + shift_options); j++)
            {
                gridControlEx1[i, j].CellType = Syncfusion.Windows.Forms.Grid.GridCellTypeName.ComboBox;
                gridControlEx1[i, j].ChoiceList = shift_defs;

                if (sa.members.Count > (j - 6))
                {
                    gridControlEx1[i, j].CellValue = sa.members[j - 6];
                }
            }
        }
        void draw_format(excel_import_page sa, int i, StringCollection sc, StringCollection shift_defs, int shift_options)
        {
            gridControlEx1[i, 1].CellType = Syncfusion.Windows.Forms.Grid.GridCellTypeName.CheckBox;
            gridControlEx1[i, 1].CheckBoxOptions = new Syncfusion.Windows.Forms.Grid.GridCheckBoxCellInfo("true", "false", "", true);
            if (sa.use)
            {
                gridControlEx1[i, 1].CellValue = "True";
            }
            else
            {
                gridControlEx1[i, 1].CellValue = "False";
            }
            gridControlEx1[i, 3].CellType = Syncfusion.Windows.Forms.Grid.GridCellTypeName.ColorEdit;
            gridControlEx1[i, 2].CellValue = sa.page_type;
        }
        /// <summary>
        /// Sets up aggregate mode. ColCount = phase_options + 5 places the member columns at 6
        /// through phase_options + 5, so a value of 3 gives ColCount 8. Handlers are assigned
        /// rather than added, header cells for columns 0 to 5 are merged across both header rows,
        /// and row 0 of columns 6 to 12 is merged under the task-name header. Stored widths load
        /// after the defaults, then every row is drawn.
        /// </summary>
        public void set_datagridview_from_singleA(singleA SingleA_, ResourceManager rm_, Form8 form8_)
        {
            excel_import = false;
            rm = rm_;
            SingleA = SingleA_;
            form8 = form8_;
            gridControlEx1.set_rm(rm);
            gridControlEx1.rowinsertHandler = new EventHandler(row_insert);
            gridControlEx1.rowaddHandler = new EventHandler(row_add);
            gridControlEx1.columninsertHandler = new EventHandler(column_insert);

            task_aggregates task_aggregates = SingleA.get_task_aggregates();
            phase_options = task_aggregates.get_members_max();
            list = task_aggregates.get_members_deep_copy();
            gridControlEx1.RowCount = list.Count + 1;
            gridControlEx1.ColCount = (phase_options + 6 - 1);
            button1.Text = rm.GetString("set");

            button2.Hide();
            button3.Hide();

            gridControlEx1.Rows.HeaderCount = 1;
            gridControlEx1[0, 0].Text = "No.";
            gridControlEx1[0, 1].Text = rm.GetString("enable");
            gridControlEx1[0, 2].Text = rm.GetString("taskaggregate_name");
            gridControlEx1[0, 3].Text = rm.GetString("color");
            gridControlEx1[0, 4].Text = rm.GetString("label");
            gridControlEx1[0, 5].Text = rm.GetString("operator");
            gridControlEx1[0, 6].Text = rm.GetString("taskname");
            gridControlEx1.ColWidths[1] = 50;
            gridControlEx1.ColWidths[2] = 140;
            gridControlEx1.ColWidths[3] = 100;
            gridControlEx1.ColWidths[4] = 50;
            gridControlEx1.ColWidths[5] = 60;

            gridControlEx1.Model.CoveredRanges.Add(Syncfusion.Windows.Forms.Grid.GridRangeInfo.Cells(0, 0, 1, 0));
            gridControlEx1.Model.CoveredRanges.Add(Syncfusion.Windows.Forms.Grid.GridRangeInfo.Cells(0, 1, 1, 1)); ;
            gridControlEx1.Model.CoveredRanges.Add(Syncfusion.Windows.Forms.Grid.GridRangeInfo.Cells(0, 2, 1, 2)); ;
            gridControlEx1.Model.CoveredRanges.Add(Syncfusion.Windows.Forms.Grid.GridRangeInfo.Cells(0, 3, 1, 3));
            gridControlEx1.Model.CoveredRanges.Add(Syncfusion.Windows.Forms.Grid.GridRangeInfo.Cells(0, 4, 1, 4));
            gridControlEx1.Model.CoveredRanges.Add(Syncfusion.Windows.Forms.Grid.GridRangeInfo.Cells(0, 5, 1, 5));
            gridControlEx1.Model.CoveredRanges.Add(Syncfusion.Windows.Forms.Grid.GridRangeInfo.Cells(0, 6, 0, 12));

            for (int i = 0; i < phase_options; i++)
            {
                // Row 1 numbers the member columns from 1, matching the labels column_insert gives
                // new columns.
                gridControlEx1[1, 6 + i].Text = (i + 1).ToString();
                gridControlEx1.ColWidths[6 + i] = 160; 
            }

            SGW = new SaveGridControlWidth("taskaggregate",gridControlEx1, 160, 50, 50, 140, 100, 50, 60);
            SGW.Load();

            var select_operator_cell = make_operator_options(rm);
            var select_def_cell = make_task_primitive_options(rm);
            for (int i = 2; i <= gridControlEx1.RowCount; i++)
            {
                // RowCount = list.Count + 1, so rows 2 through Count + 1 cover the list exactly.
                draw_format(list[i - 2], i, select_operator_cell, select_def_cell, phase_options);

            }
            gridControlEx1.make_zebla(false);

            gridControlEx1.Cols.FrozenCount = 3;
            gridControlEx1.Rows.FrozenCount = 2;            
        }
        /// <summary>
        /// Writes one export page into row i. Column 1 is use, 2 the page name and 3 a page-type
        /// combo. Then, for each pair k, the member's second goes in column 4 + 2k and its first in
        /// 5 + 2k, which is a subtype combo; for k = 9 that is columns 22 and 23. Pairs past the
        /// member count still get the combo so they can be filled in.
        /// </summary>
        void draw_format(excel_export_page so, int i)
        {
            var select_pagetype_cell = so.get_page_type_string_collection(rm);
            var select_subtype_cell = so.get_sub_type_string_collection(rm, true);

            gridControlEx1[i, 1].CellType = Syncfusion.Windows.Forms.Grid.GridCellTypeName.CheckBox;
            gridControlEx1[i, 1].CheckBoxOptions = new Syncfusion.Windows.Forms.Grid.GridCheckBoxCellInfo("true", "false", "", true); ;

            gridControlEx1[i, 3].CellType = Syncfusion.Windows.Forms.Grid.GridCellTypeName.ComboBox;
            gridControlEx1[i, 3].ChoiceList = select_pagetype_cell;            
            int j = 4;
            for (int k = 0; k < subcolumns; k++)
            {
                if (k < so.members.Count)
                {
                    gridControlEx1[i, j + 2 * k].CellValue = so.members[k].second;
                    gridControlEx1[i, j + 2 * k + 1].CellValue = so.members[k].first;
                }
                gridControlEx1[i, j + 2 * k + 1].CellType = Syncfusion.Windows.Forms.Grid.GridCellTypeName.ComboBox;
                gridControlEx1[i, j + 2 * k + 1].ChoiceList = select_subtype_cell;
            }


            if (so.use)
            {
                gridControlEx1[i, 1].CellValue = "True";
            }
            else
            {
                gridControlEx1[i, 1].CellValue = "False";
            }
            gridControlEx1[i, 2].CellValue = so.page_name;
            gridControlEx1[i, 3].CellValue = so.page_type;
        }
        bool check_data_view_excel()
        {
            return true;
        }
        /// <summary>
        /// Rebuilds list_excel_page from the grid and hands it to SingleA's import pages. Each pair
        /// reads column j as type and j + 1 as value and builds string2(value, type), which matches
        /// draw_format placing first in j + 1 and second in j. Pairs whose column j + 1 is empty
        /// are dropped. With ColCount 23, j runs 4, 6, ..., 22, giving ten pairs.
        /// </summary>
        public void save_excel_export()
        {
            if (!check_data_view_excel())
            {
                return;
            }
            list_excel_page = new List<excel_export_page>();
            for (int i = 2; i <= gridControlEx1.RowCount; i++)
            {
                var use_data = gridControlEx1[i, 1].Text.RemoveWhitespace();
                bool use = (use_data == "True" || use_data == "true");
                var page_name = gridControlEx1[i, 2].Text.RemoveWhitespace();
                var page_type = gridControlEx1[i, 3].Text.RemoveWhitespace();

                List<string2> excel_export_instances = new List<string2>();
                for (int j = 4; j < gridControlEx1.ColCount; j += 2)
                {
                    string type = gridControlEx1[i, j].Text.RemoveWhitespace();
                    string value = gridControlEx1[i, j + 1].Text.RemoveWhitespace();
                    if (value.Length >= 1)
                    {
                        var ee = new string2(value, type);
                        excel_export_instances.Add(ee);
                    }

                }
                var sa = new excel_export_page(page_name, page_type, excel_export_instances, use);

                list_excel_page.Add(sa);

            }
            SingleA.get_excel_import_pages().set_ex_members(list_excel_page);
        }
        /// <summary>
        /// Sets up Excel export mode with a fixed 23 columns. Unlike the other modes, button2 and
        /// button3 stay visible here to pick the export path and run the output. Insert handlers
        /// are added to the grid's events, pair headers are labeled item over value/type, and every
        /// pair column gets width 100 before stored widths load. Rows are then drawn from
        /// list_excel_page.
        /// </summary>
        public void set_datagridview_from_singleA(singleA SingleA_, ResourceManager rm_, Form8 excel_imports_, Form1 form1_ , bool excel_import_)
        {

            form1 = form1_;
            excel_import = excel_import_;
            rm = rm_;
            SingleA = SingleA_;
            excel_imports = excel_imports_;
            gridControlEx1.set_rm(rm);
            gridControlEx1.rowinsertHandler += new EventHandler(row_insert);
            gridControlEx1.rowaddHandler += new EventHandler(row_add);
            gridControlEx1.columninsertHandler += new EventHandler(column_insert);
            excel_import_pages excel_import_pages = SingleA.get_excel_import_pages();
            phase_options = 5;
            list_excel_page = excel_import_pages.get_ex_members_deep_copy();
            gridControlEx1.RowCount = list_excel_page.Count + 1;
            // 23 = 3 fixed columns (use, page name, page type) plus 2 × subcolumns.
            gridControlEx1.ColCount = 23;
            button1.Text = rm.GetString("set");
            button2.Text = rm.GetString("file_path");
            button3.Text = rm.GetString("output");

            gridControlEx1.Rows.HeaderCount = 1;
            gridControlEx1[0, 0].Text = "No.";
            gridControlEx1[0, 1].Text = rm.GetString("enable");
            gridControlEx1[0, 2].Text = rm.GetString("pagename");
            gridControlEx1[0, 3].Text = rm.GetString("pagetype");
            gridControlEx1[0, 4].Text = rm.GetString("columnitem");
            gridControlEx1[1, 4].Text = rm.GetString("value");
            for (int i = 0; i < subcolumns; i++)
            {
                    // Spans the row-0 header across each pair: for i = 0 that is columns 4 and 5,
                    // and for i = 9 columns 22 and 23.
                    gridControlEx1.Model.CoveredRanges.Add(Syncfusion.Windows.Forms.Grid.GridRangeInfo.Cells(0, 4 + i * 2, 0, 6 + 2 * i - 1));
            }
            gridControlEx1.ColWidths[1] = 50;
            gridControlEx1.ColWidths[2] = 140;
            gridControlEx1.ColWidths[3] = 100;
            for (int i = 0; i < subcolumns; i++)
            {
                gridControlEx1.Model.CoveredRanges.Add(Syncfusion.Windows.Forms.Grid.GridRangeInfo.Cells(0, 4 + i * 2, 0, 6 + 2 * i - 1));
                gridControlEx1[0, 4 + i * 2].Text = rm.GetString("item");
                gridControlEx1[1, 4 + i * 2].Text = rm.GetString("value");
                gridControlEx1[1, 4 + i * 2 + 1].Text = rm.GetString("type");

            }
            for (int i = 4; i < gridControlEx1.ColCount; i++)
            {
                gridControlEx1.ColWidths[i] = 100;
            }
            // Merges both header rows for the number, enable, name and type columns, which have no
            // second-row label.
            gridControlEx1.Model.CoveredRanges.Add(Syncfusion.Windows.Forms.Grid.GridRangeInfo.Cells(0, 0, 1, 0));
            gridControlEx1.Model.CoveredRanges.Add(Syncfusion.Windows.Forms.Grid.GridRangeInfo.Cells(0, 1, 1, 1));
            gridControlEx1.Model.CoveredRanges.Add(Syncfusion.Windows.Forms.Grid.GridRangeInfo.Cells(0, 2, 1, 2));
            gridControlEx1.Model.CoveredRanges.Add(Syncfusion.Windows.Forms.Grid.GridRangeInfo.Cells(0, 3, 1, 3));

            SGW = new SaveGridControlWidth("excel_export", gridControlEx1, 160, 50, 140, 140, 140, 140, 140, 140, 140, 140, 140, 140);
            SGW.Load();

            for (int i = 2; i <= gridControlEx1.RowCount; i++)
            {
                draw_format(list_excel_page[i - 2], i);

            }
            gridControlEx1.make_zebla(false);

            gridControlEx1.Cols.FrozenCount = 3;
            gridControlEx1.Rows.FrozenCount = 2;
        }
        /// <summary>
        /// Checks aggregate rows before saving and stops at the first bad row. An enabled row needs
        /// a non-empty name that is unique among enabled rows and not an active shift name, and
        /// each member cell must be blank or an active task definition. The failing row header
        /// turns red and the message shows i - 1, so row 2 appears as "(1)". Rows that pass get
        /// cell [0,0]'s color back, which clears the red left by an earlier failed attempt.
        /// </summary>
        bool check_data_gridview()
        {
            var preserved_color = gridControlEx1[0, 0].BackColor;
            SortedSet<string> duplication = new SortedSet<string>();
            StringCollection sc = make_task_primitive_options(rm);
            for (int i = 2; i <= gridControlEx1.RowCount; i++)
            {
                var use_data = gridControlEx1[i, 1].CellValue.ToString();
                bool use = (use_data == "True" || use_data == "true");
                var aggregate_name = gridControlEx1[i, 2].Text.RemoveWhitespace();
                if (use && aggregate_name == "")
                {
                    gridControlEx1[i, 0].BackColor = Color.Red;
                    MessageBox.Show("(" + (i - 1).ToString() + ")" + rm.GetString("name_sb_set"));
                    return false;
                }
                if (use)
                {
                    if (duplication.Contains(aggregate_name))
                    {
                        gridControlEx1[i, 0].BackColor = Color.Red;
                        MessageBox.Show("(" + (i - 1).ToString() + ")" + aggregate_name + ":" + rm.GetString("duplicatedshiftaggregatename"));
                        return false;
                    }
                    else
                    {
                        duplication.Add(aggregate_name);
                    }
                    if (SingleA.get_shift_objects().get_active_shift_set().Contains(aggregate_name))
                    {
                        gridControlEx1[i, 0].BackColor = Color.Red;
                        MessageBox.Show("(" + (i - 1).ToString() + ")" + aggregate_name + ":" + rm.GetString("duplicatedshiftname"));
                        return false;
                    }
                }
                // Member cells of disabled rows are read but never rejected, because the test
                // needs use.
                for (int j = 6; j <= gridControlEx1.ColCount; j++)
                {
                    var shift_label = gridControlEx1[i, j].Text.RemoveWhitespace();
                    if (use && !sc.Contains(shift_label))
                    {
                        gridControlEx1[i, 0].BackColor = Color.Red;
                        MessageBox.Show("(" + (i - 1).ToString() + ")" + rm.GetString("no_shift_label_in_shift_aggregate") + shift_label);
                        return false;
                    }
                }
                gridControlEx1[i, 0].BackColor = preserved_color;
            }

            return true;

        }        
        /// <summary>
        /// Writes nothing if validation fails. Otherwise it rebuilds list from every row, turns the
        /// operator text back into its code and drops blank member cells, so a gap in the member
        /// columns closes up. The result goes into SingleA, and form8 is told so its dependent
        /// views can refresh.
        /// </summary>
        void save_data_grid()
        {
            if (!check_data_gridview())
            {
                return;
            }

            list = new List<task_aggregate_class>();
            for (int i = 2; i <= gridControlEx1.RowCount; i++)
            {
                var use_data = gridControlEx1[i, 1].Text.RemoveWhitespace();
                bool use = (use_data == "True" || use_data == "true");
                var task_name = gridControlEx1[i, 2].Text.RemoveWhitespace();
                var color = gridControlEx1[i, 3].Text.RemoveWhitespace();
                var label = gridControlEx1[i, 4].Text.RemoveWhitespace();
                var op = operator_conversion_from_grid(gridControlEx1[i, 5].CellValue.ToString().Trim());
                List<string> phase = new List<string>();
                for (int j = 6; j <= gridControlEx1.ColCount; j++)
                {
                    var shift_label = gridControlEx1[i, j].Text.RemoveWhitespace();
                    if (shift_label != "")
                    {
                        phase.Add(shift_label);
                    }
                }
                var sa = new task_aggregate_class(op, phase, task_name, color, use, label);
                list.Add(sa);
            }
            SingleA.get_task_aggregates().set_members(list);
            form8.update_reference(ChangedSource.TaskObjectAggregateChange);
        }
        /// <summary>
        /// Persists current column widths through the width store, which exists only after setup.
        /// </summary>
        public void Save()
        {
            SGW.Save();
        }
        /// <summary>
        /// Tests excel_import first, then form4 being non-null, and otherwise saves task
        /// aggregates.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (excel_import)
            {
                save_excel_export();
            }
            else if (form4 != null)
            {
                save_data_grid_form4();

            }
            else
            {
                save_data_grid();
            }
        }
        /// <summary>
        /// Lets the user pick the export file. If the stored path exists, the dialog opens on it,
        /// and the stored path changes only on OK, so cancelling keeps the old one.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = rm.GetString("excel_path");
            if (File.Exists(SingleA.get_excel_import_pages().export_file_path))
            {
                sfd.FileName = Path.GetFileName(SingleA.get_excel_import_pages().export_file_path);
                sfd.InitialDirectory = Path.GetDirectoryName(SingleA.get_excel_import_pages().export_file_path);
            }
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                SingleA.get_excel_import_pages().export_file_path = sfd.FileName;
            }

        }
        /// <summary>
        /// Runs SingleA's customer-specific export when it reports one applies; otherwise Form1's
        /// general Excel export runs.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            if (SingleA.is_specific_customer_export(rm))
            {              
                SingleA.make_specific_export(form8, rm);
            }
            else
            {
                form1.solution_excel_export();
            }
        }
    }
}
