/*
 * Edits either task definitions or Excel import page settings in one Syncfusion grid, depending on
 * which set_datagridview_from_singleA overload is called. One of those overloads must run before
 * anything else, because it sets rm, SingleA, form8 and the mode flag. It then copies the stored
 * members into list or list_excel, builds the two header rows, covered ranges and column widths,
 * formats each data row with draw_format and stripes the rows with make_zebla. The grid's row and
 * column commands call back into row_insert, row_add, column_insert and column_delete, which reuse
 * the same formatting. button1 reads every data row back into new objects and, after validation,
 * writes them into SingleA.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using System.Collections.Specialized;
using System.Resources;
using ExtensionMethods;

namespace WindowsFormsApplication1
{
    public partial class task_def : UserControl
    {

        /// <summary>
        /// Resource lookup for headers, messages and time text. It stays null until a setup
        /// overload runs, so get_time_string and the grid handlers depend on that call.
        /// </summary>
        private System.Resources.ResourceManager rm;
        /// <summary>
        /// Working copy of the task objects, filled from a deep copy in setup. save_data_grid
        /// rebuilds it from the grid before its phase check, so get_active_* reflect the grid as of
        /// the last save attempt that passed check_data_gridview.
        /// </summary>
        private List<task_object> list = new List<task_object>();
        /// <summary>
        /// Working copy of the Excel import pages, used only when excel_import is true.
        /// </summary>
        private List<excel_import_page> list_excel = new List<excel_import_page>();
        private singleA SingleA;
        private Form8 form8;
        /// <summary>
        /// Number of extra label/color column pairs after the fixed columns. It is kept equal to
        /// (ColCount - default_cols) / 2 whenever columns are added or removed.
        /// </summary>
        private int another_labels_size;
        /// <summary>
        /// Index of the last fixed column in task mode: 1 enable, 2 name, 3 color, 4 label, 5 work
        /// hours, 6 automatic task, 7 aggregate name. Extra pair j starts at column default_cols +
        /// 1 + 2j, so pair 0 is columns 8 and 9 and pair 1 is columns 10 and 11.
        /// </summary>
        private const int default_cols = 7;
        private SaveGridControlWidth SGW;
        /// <summary>
        /// Selects which layout, formatting and save path is active. Only the setup overloads set
        /// it.
        /// </summary>
        private bool excel_import = false;
        /// <summary>
        /// Number of member value/type column pairs laid out in Excel mode, starting at column 8.
        /// </summary>
        private const int subcolumns = 10;


        public task_def()
        {
            InitializeComponent();
        }

        private void gridControlEx1_CellClick(object sender, GridCellClickEventArgs e)
        {

        }

        /// <summary>
        /// Returns the def_name of each task in list whose use flag is set, in list order. An empty
        /// list gives an empty result.
        /// </summary>
        public List<String> get_active_task_defs()
        {
            List<String> ret = new List<string>();
            foreach (task_object it in list)
            {
                if (it.use)
                {
                    ret.Add(it.def_name);
                }
            }
            return ret;
        }
        /// <summary>
        /// Same filter as get_active_task_defs, but it returns the task_object references
        /// themselves rather than copies.
        /// </summary>
        public List<task_object> get_active_task_object()
        {
            List<task_object> ret = new List<task_object>();
            foreach (task_object it in list)
            {
                if (it.use)
                {
                    ret.Add(it);
                }
            }
            return ret;
        }


        /// <summary>
        /// Turns a count of quarter hours into hours plus minutes. Example: hw = 6 gives hour 1 and
        /// min 2, so the result is "1" + rm "hours" + "30". A negative value, which save_data_grid
        /// uses for "not set", gives an empty string. Minutes are not zero-padded, so hw = 4 ends
        /// in "0".
        /// </summary>
        public string get_time_string(int hw)
        {
            if (hw < 0)
            {
                return "";
            }
            int hour = hw / 4;
            int min = (hw %4) ;
            return hour.ToString()+rm.GetString("hours") + (min*15).ToString();
        }
        /// <summary>
        /// Forwards to SingleA with false; the result becomes the choice list of column 7.
        /// </summary>
        public StringCollection make_shift_aggregate()
        {
            return SingleA.get_active_shift_collections(false);
        }
        /// <summary>
        /// Builds the work-hours combo choices: an empty entry first, so the cell can be cleared,
        /// then every quarter hour from 0 to 32 (0 to 8 hours), which makes 34 entries in total.
        /// </summary>
        public StringCollection make_work_hours(System.Resources.ResourceManager rm)
        {
            StringCollection work_hours = new StringCollection();
            work_hours.Add("");
            for (int i = 0; i <= 32; i++)
            {
                string tmp = get_time_string(i);
                work_hours.Add(tmp);
            }
            return work_hours;
        }

        /// <summary>
        /// Formats task row i and fills it from so. Cell types and choice lists are set before the
        /// values so that check box, color and combo cells take their values in the right editor.
        /// The choice lists are rebuilt on every call.
        /// </summary>
        private void draw_format(task_object so, int i)
        {

            StringCollection work_hours = make_work_hours(rm);
            StringCollection shift_ag = make_shift_aggregate();

            gridControlEx1[i, 1].CellType = GridCellTypeName.CheckBox;
            gridControlEx1[i, 1].CheckBoxOptions = new GridCheckBoxCellInfo("true", "false", "", true);

            gridControlEx1[i, 6].CellType = GridCellTypeName.CheckBox;
            gridControlEx1[i, 6].CheckBoxOptions = new GridCheckBoxCellInfo("true", "false", "", true);

            gridControlEx1[i, 3].CellType = GridCellTypeName.ColorEdit;

            gridControlEx1[i, 5].CellType = GridCellTypeName.ComboBox;
            gridControlEx1[i, 5].ChoiceList = work_hours;

            gridControlEx1[i, 7].CellType = GridCellTypeName.ComboBox;
            gridControlEx1[i, 7].ChoiceList = shift_ag;

            // Extra pairs are laid out for every column pair the grid has, but only as many label
            // and color values as the object holds are written. Shorter lists leave the remaining
            // cells as they are.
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

            // The check box cells were given "true"/"false" as their checked and unchecked values,
            // so these capitalized strings are read back case-insensitively by the save code,
            // which accepts both spellings.
            gridControlEx1[i, 1].CellValue = (so.use == true ? "True" : "False");
            gridControlEx1[i, 2].CellValue = so.def_name;
            gridControlEx1[i, 3].CellValue = so.color;
            gridControlEx1[i, 4].CellValue = so.label;
            // Shown as formatted text from get_time_string; save_data_grid parses it back into
            // quarter hours.
            gridControlEx1[i, 5].CellValue = get_time_string(so.work_hours);
            gridControlEx1[i, 6].CellValue = (so.auto_schedule == true ? "True" : "False"); ;
            gridControlEx1[i, 7].CellValue = so.shift_ag_name;
        }

        /// <summary>
        /// Formats Excel import row i. Column 3 holds the page type, columns 4/5 the column item
        /// value and type, columns 6/7 the row item value and type, and from column 8 each member
        /// takes a value column followed by a type column. save_data_grid_excel reads the same
        /// positions back.
        /// </summary>
        private void draw_format(excel_import_page so, int i)
        {
            StringCollection ChoiceList = so.get_page_type_string_collection(rm);
            StringCollection ChoiceList_col = so.get_column_type_string_collection(rm);
            StringCollection ChoiceList_row = so.get_row_type_string_collection(rm);
            StringCollection ChoiceList_sub = so.get_sub_type_string_collection(rm);

            gridControlEx1[i, 1].CellType = GridCellTypeName.CheckBox;
            gridControlEx1[i, 1].CheckBoxOptions = new GridCheckBoxCellInfo("true", "false", "", true);


            gridControlEx1[i, 3].CellType = GridCellTypeName.ComboBox;
            gridControlEx1[i, 3].ChoiceList = ChoiceList;

            // Each of these loops gives the type cells (the odd columns) their combo list. The
            // first loop covers column 5 only, the second column 7 only, and the third covers
            // columns 9, 11 and so on up to 27, one per member pair (10 pairs).
            for (int cs = 5; cs < 5 + 1 * 2; cs += 2)
            {
                gridControlEx1[i, cs].CellType = GridCellTypeName.ComboBox;
                gridControlEx1[i, cs].ChoiceList = ChoiceList_col;
            }
            for (int rs = 5 + 1 * 2; rs < 5 + 2 * 2; rs += 2)
            {
                gridControlEx1[i, rs].CellType = GridCellTypeName.ComboBox;
                gridControlEx1[i, rs].ChoiceList = ChoiceList_row;
            }
            for (int sc = 5 + 2 * 2; sc < 5 + 2 * 2 + 10 * 2; sc += 2)
            {
                gridControlEx1[i, sc].CellType = GridCellTypeName.ComboBox;
                gridControlEx1[i, sc].ChoiceList = ChoiceList_sub;
            }

            // Value goes in the even column and type in the odd one. This matches the
            // string2(type, value) order used when saving, so second holds the value and first
            // holds the type.
            int column = 5 - 1;
            for(int count=0;count< 1;count++)
            {
                gridControlEx1[i, column + count * 2].CellValue = so.column_type.second;
                gridControlEx1[i, column + count * 2 + 1].CellValue = so.column_type.first;
            }
            column = 5 + 1 * 2 - 1;
            for (int count = 0; count < 1; count++)
            {
                gridControlEx1[i, column + count * 2].CellValue = so.row_type.second;
                gridControlEx1[i, column + count * 2 + 1].CellValue = so.row_type.first;
            }

            //member
            column = 5 + 2 * 2 - 1;
            for (int count = 0; count < so.members.Count; count++)
            {
                gridControlEx1[i, column + count * 2].CellValue = so.members[count].third;
                gridControlEx1[i, column + count * 2 + 1].CellValue = so.members[count].first;
            }

            gridControlEx1[i, 1].CellValue = (so.use == true ? "True" : "False");
            gridControlEx1[i, 2].CellValue = so.page_name;
            gridControlEx1[i, 3].CellValue = so.page_type;
        }
        /// <summary>
        /// Inserts one blank row at the current cell's row and formats it as an empty object of the
        /// active mode. Rows below shift down, and since stripe colors are stored per cell,
        /// make_zebla repaints every row afterwards.
        /// </summary>
        private void row_insert(object sender, EventArgs e)
        {
            int current;
            current = gridControlEx1.CurrentCell.RowIndex;

            if (current >= 1)
            {
                gridControlEx1.Rows.InsertRange(current, 1);
                if (excel_import)
                {
                    draw_format(new excel_import_page(), current);
                }
                else
                {
                    draw_format(new task_object(), current);
                }
            }
            make_zebla();
        }

        /// <summary>
        /// Inserts a new blank row at RowCount + 1, just past the last data row, formats it as an
        /// empty object of the active mode, then restripes all rows.
        /// </summary>
        private void row_add(object sender, EventArgs e)
        {
            int current;
            current = gridControlEx1.RowCount +1;
      
            if (current >= 1)
            {
                gridControlEx1.Rows.InsertRange(current, 1);
                if (excel_import)
                {
                    draw_format(new excel_import_page(), current);
                }
                else
                {
                    draw_format(new task_object(), current);
                }
            }
            make_zebla();

        }

        /// <summary>
        /// Removes the last label/color pair in task mode; only the task setup overload wires this
        /// handler. Columns up to default_cols are never removed. Example: ColCount 11 becomes 9
        /// and another_labels_size becomes (9 - 7) / 2 = 1.
        /// </summary>
        private void column_delete(object sender, EventArgs e)
        {

            int currentColIndex;
            int addtional_column = 2;
            currentColIndex = gridControlEx1.ColCount;
            if (currentColIndex > default_cols)
            {
                gridControlEx1.Cols.RemoveRange(currentColIndex, addtional_column);

                gridControlEx1.ColCount = currentColIndex - addtional_column;
                another_labels_size = (gridControlEx1.ColCount - default_cols) / 2;
            }
            make_zebla();
        }
        /// <summary>
        /// Adds one label/color pair after the last column. In Excel mode it shows a message and
        /// does nothing.
        /// </summary>
        private void column_insert(object sender, EventArgs e)
        {
            if(excel_import)
            {
                System.Windows.Forms.MessageBox.Show("Currently Not supported.\n");
                return;
            }
            int currentColIndex;
            int addtional_column = 2;
            // The new pair starts just past the old last column. Example: ColCount 9 means
            // currentColIndex is 10, the grid grows to 11 columns and another_labels_size becomes
            // 2, so the header reads rm "anothername" + "2".
            currentColIndex = gridControlEx1.ColCount + 1;

            gridControlEx1.Cols.InsertRange(currentColIndex, addtional_column);
            another_labels_size = (gridControlEx1.ColCount - default_cols) / 2;


                gridControlEx1.ColWidths[currentColIndex] = 100;
                gridControlEx1[0, currentColIndex].Text = rm.GetString("anothername") + (another_labels_size).ToString();

                gridControlEx1.ColWidths[currentColIndex + 1] = 100;
                // Merges the two top header cells of the new pair into one caption; row 1 below it
                // carries the separate label and color sub-headers.
                gridControlEx1.Model.CoveredRanges.Add(GridRangeInfo.Cells(0, currentColIndex, 0, currentColIndex + 1));

                gridControlEx1[1, currentColIndex].Text = rm.GetString("label");
                gridControlEx1[1, currentColIndex + 1].Text = rm.GetString("color");
            
        
            //prepare the last column
            for (int i = 2; i <= gridControlEx1.RowCount; i++)
            {
                // Computes the color column of the newest pair: with size 2 that is 8 + 2 + 1 =
                // 11, the same column as currentColIndex + 1. Each data row there gets the
                // ColorEdit cell type.
                gridControlEx1[i, default_cols + 1 + (another_labels_size - 1) * 2 + 1].CellType = GridCellTypeName.ColorEdit;
                string tmp = gridControlEx1[i, 6].Text.RemoveWhitespace();
                bool currentflag = (tmp== "True");
            }
            

            make_zebla();
        }

        /// <summary>
        /// Adapter so the grid can request restriping through an EventHandler-shaped delegate.
        /// </summary>
        private void make_zebla_handler(object sender, EventArgs e)
        {
            make_zebla();
        }

        /// <summary>
        /// Sets up the control for Excel import mode, which sets excel_import to true. It hides the
        /// three task check boxes, relabels the buttons, and lays out default_cols + 1 + subcolumns
        /// * 2 = 28 columns with one data row per import page.
        /// </summary>
        public void set_datagridview_from_singleA(singleA SingleA_, System.Resources.ResourceManager rm_, Form8 form8_,bool excel_import_)
        {
            excel_import = true;
            rm = rm_;
            SingleA = SingleA_;
            form8 = form8_;

            checkBox1.Hide();
            checkBox2.Hide();
            checkBox3.Hide();

            gridControlEx1.set_rm(rm);
            // These use += on the grid's delegate members, so each call adds another handler. This
            // overload wires no column delete handler.
            gridControlEx1.rowinsertHandler += row_insert;
            gridControlEx1.rowaddHandler += row_add;
            gridControlEx1.columninsertHandler += column_insert;
            gridControlEx1.make_zebla_Handler += make_zebla_handler;

            button1.Text = rm.GetString("set");
            button2.Text = rm.GetString("file_path");
            button3.Text = rm.GetString("import");


            excel_import_pages excel_import_pages_ = SingleA.get_excel_import_pages();

            list_excel = excel_import_pages_.get_members_deep_copy();
            
            
            // Rows 0 and 1 are header rows and data starts at row 2, so n pages need RowCount n +
            // 1. Example: 3 pages give rows 2, 3 and 4, which map to list_excel[0..2].
            gridControlEx1.RowCount = list_excel.Count + 1;

            gridControlEx1.ColCount = default_cols + 1 + subcolumns * 2;
            // Hides columns 4 to 7, the column item and row item pairs, even though they are still
            // filled and read back.
            gridControlEx1.Cols.Hidden.SetRange(4, 7, true);
            gridControlEx1.Rows.HeaderCount = 1;

            gridControlEx1[0, 0].Text = "No.";
            gridControlEx1[0, 1].Text = rm.GetString("enable");
            gridControlEx1[0, 2].Text = rm.GetString("pagename");
            gridControlEx1[0, 3].Text = rm.GetString("pagetype");
            //x
            gridControlEx1[0, 4].Text = rm.GetString("columnitem");
            gridControlEx1[1, 4].Text = rm.GetString("value");
            gridControlEx1[1, 5].Text = rm.GetString("type");
            //y
            gridControlEx1[0, 6].Text = rm.GetString("rowitem");
            gridControlEx1[1, 6].Text = rm.GetString("value");
            gridControlEx1[1, 7].Text = rm.GetString("type");

            int memberOrigin = 8;
            for (int i = 0; i < subcolumns; i++)
            {
                gridControlEx1[0, memberOrigin + i * 2].Text = rm.GetString("item");
                gridControlEx1[1, memberOrigin + i * 2].Text = rm.GetString("value");
                gridControlEx1[1, memberOrigin + i * 2 + 1].Text = rm.GetString("type");
            }
            for (int i = 0; i < 2; i++)
            {
                // Merges the row 0 caption over each item pair: columns 4–5 for the column item
                // and 6–7 for the row item.
                gridControlEx1.Model.CoveredRanges.Add(GridRangeInfo.Cells(0, 4 + i * 2, 0, 6 + 2*i - 1));
            }
            for (int i = 0; i < subcolumns; i++)
            {
                // Here subcolumns + 2i - 1 equals 9 + 2i, so each member caption spans its value
                // and type columns. Example: i = 0 covers columns 8–9.
                gridControlEx1.Model.CoveredRanges.Add(GridRangeInfo.Cells(0, memberOrigin + i * 2, 0, subcolumns + 2 * i - 1));
            }
            gridControlEx1.ColWidths[0 + 1] = 50;          


            // This loop sets every column from 1 on to 100 wide, so it replaces the 50 just given
            // to column 1.
            for (int i = 0 + 1; i < gridControlEx1.ColCount; i++)
            {
                gridControlEx1.ColWidths[i] = 100;
            }

            // Merges rows 0 and 1 for columns 0 to 3, giving the number, enable, page name and
            // page type columns a single header spanning both header rows.
            gridControlEx1.Model.CoveredRanges.Add(GridRangeInfo.Cells(0, 0, 1, 0));
            gridControlEx1.Model.CoveredRanges.Add(GridRangeInfo.Cells(0, 0 + 1, 1, 0 + 1));
            gridControlEx1.Model.CoveredRanges.Add(GridRangeInfo.Cells(0, 0 + 2, 1, 0 + 2));
            gridControlEx1.Model.CoveredRanges.Add(GridRangeInfo.Cells(0, 0 + 3, 1, 0 + 3));


            //fix first
            gridControlEx1.Cols.FrozenCount = 0 + 3;
            gridControlEx1.Rows.FrozenCount = 1;


            // Created with a key string, the grid and a list of widths; Load is called only after
            // the columns exist, and Save() later forwards to this object.
            SGW = new SaveGridControlWidth("excel_import", gridControlEx1, 100, 50, 50, 140, 120, 50, 120, 120, 120);
            SGW.Load();

            // Undo recording is turned on before the rows are filled, and the stacks are cleared
            // once setup is done, so formatting done during setup cannot be undone by the user.
            this.gridControlEx1.CommandStack.Enabled = true;
            this.gridControlEx1.TableStyle.HorizontalAlignment = Syncfusion.Windows.Forms.Grid.GridHorizontalAlignment.Center;
            
            for (int i = 2; i <= gridControlEx1.RowCount; i++)
            {
                draw_format(list_excel[i-2], i);
            }


            make_zebla();


            gridControlEx1.CommandStack.UndoStack.Clear();
            gridControlEx1.CommandStack.RedoStack.Clear();
        }

        /// <summary>
        /// Sets up the control for task definition mode. It loads the three check boxes from stored
        /// parameters, copies the task objects, and lays out seven fixed columns plus two per extra
        /// label.
        /// </summary>
        public void set_datagridview_from_singleA(singleA SingleA_, System.Resources.ResourceManager rm_, Form8 form8_)
        {
            excel_import = false;
            rm = rm_;
            SingleA = SingleA_;
            form8 = form8_;
            
            gridControlEx1.set_rm(rm);
            // Plain assignment replaces whatever delegate the grid held, so calling setup again
            // does not stack handlers.
            gridControlEx1.columndeleteHandler = column_delete;
            gridControlEx1.rowinsertHandler = row_insert;
            gridControlEx1.rowaddHandler = row_add;
            gridControlEx1.columninsertHandler = column_insert;
            gridControlEx1.make_zebla_Handler = make_zebla_handler;


            checkBox3.Text = rm.GetString("useanothernamesasphasedtasklabel");
            
            checkBox2.Text = rm.GetString("allownotaskvarasscheduledtask");
            checkBox1.Text = rm.GetString("allowuseofnotaskvarasactiveshift");
            
            button1.Text = rm.GetString("set");
            if (!excel_import)
            {
                button2.Hide();
                button3.Hide();
            }
            // Setting checkBox1 can fire check_state_changed, which hides and clears checkBox2;
            // checkBox2's own stored value is applied after that.
            if (SingleA.SolP.get_parameter("notask_var_allowed_on_active_shifts") == 1)
            {
                checkBox1.Checked = true;
            }
            else
            {
                checkBox1.Checked = false;
            }
            
            if (SingleA.SolP.get_parameter("notask_var_allowed_on_only_scheduled_task") == 1)
            {
                checkBox2.Checked = true;
            }
            else
            {
                checkBox2.Checked = false;
            }


            if (SingleA.get_task_objects().get_use_another_names_as_phased_task_label())
            {
                checkBox3.Checked = true;
            }
            else
            {
                checkBox3.Checked = false;
            }


            task_objects task_objects_ = SingleA.get_task_objects();

            another_labels_size = task_objects_.get_max_another_labels_size();

            list = task_objects_.get_members_deep_copy();

            gridControlEx1.RowCount = list.Count + 1;

            // Seven fixed columns plus a label/color pair for the largest number of extra labels
            // any task has. Example: a maximum of 2 gives 11 columns.
            gridControlEx1.ColCount = 7 + another_labels_size *2;
            gridControlEx1.Rows.HeaderCount = 1;


            gridControlEx1[0, 0].Text = "No.";
            gridControlEx1[0, 1].Text = rm.GetString("enable");
            gridControlEx1[0, 2].Text = rm.GetString("taskname");
            gridControlEx1[0, 3].Text = rm.GetString("color");
            gridControlEx1[0, 4].Text = rm.GetString("label");
            gridControlEx1[0, 6].Text = rm.GetString("automatictask");
            gridControlEx1[0, 5].Text = rm.GetString("workhours");
            gridControlEx1[0, 7].Text = rm.GetString("taskaggregatename");
            // Work hours (column 5) and aggregate name (column 7) are hidden but still formatted
            // and saved.
            gridControlEx1.Cols.Hidden.SetRange(5, 5, true);
            gridControlEx1.Cols.Hidden.SetRange(7, 7, true);

            gridControlEx1.ColWidths[1] = 50;
            gridControlEx1.ColWidths[2] = 140;
            gridControlEx1.ColWidths[3] = 120;
            gridControlEx1.ColWidths[4] = 50;
            gridControlEx1.ColWidths[5] = 120;
            gridControlEx1.ColWidths[6] = 120;
            gridControlEx1.ColWidths[7] = 120;

            // Each fixed column's header is merged across rows 0 and 1; extra pairs instead merge
            // across row 0 only, with sub-headers in row 1.
            gridControlEx1.Model.CoveredRanges.Add(GridRangeInfo.Cells(0, 0, 1, 0));
            gridControlEx1.Model.CoveredRanges.Add(GridRangeInfo.Cells(0, 1, 1, 1));
            gridControlEx1.Model.CoveredRanges.Add(GridRangeInfo.Cells(0, 2, 1, 2));
            gridControlEx1.Model.CoveredRanges.Add(GridRangeInfo.Cells(0, 3, 1, 3));
            gridControlEx1.Model.CoveredRanges.Add(GridRangeInfo.Cells(0, 4, 1, 4));
            gridControlEx1.Model.CoveredRanges.Add(GridRangeInfo.Cells(0, 5, 1, 5));
            gridControlEx1.Model.CoveredRanges.Add(GridRangeInfo.Cells(0, 6, 1, 6));
            gridControlEx1.Model.CoveredRanges.Add(GridRangeInfo.Cells(0, 7, 1, 7));


            //fix first
            gridControlEx1.Cols.FrozenCount = 3;
            gridControlEx1.Rows.FrozenCount = 1;


            // Captions are numbered from 1, so pair j is titled rm "anothername" + (j + 1), which
            // matches the numbering column_insert uses for new pairs.
            for (int i = 0; i < another_labels_size; i++)
            {
                gridControlEx1.ColWidths[default_cols + 1 + i * 2] = 100;
                gridControlEx1[0, default_cols + 1 + i * 2].Text = rm.GetString("anothername") + (i + 1).ToString();
            }


            for (int i = 0; i < another_labels_size; i++)
            {
                gridControlEx1.ColWidths[default_cols + 1 + i * 2 + 1] = 100;
                gridControlEx1.Model.CoveredRanges.Add(GridRangeInfo.Cells(0, default_cols + 1 + i * 2, 0, default_cols + 1 + i * 2 + 1));
                gridControlEx1[1, default_cols + 1 + i * 2].Text = rm.GetString("label");
                gridControlEx1[1, default_cols + 1 + i * 2 + 1].Text = rm.GetString("color");
            }

            SGW = new SaveGridControlWidth("task_def1", gridControlEx1, 100, 50, 50, 140, 120, 50, 120, 120, 120, 120, 120, 120, 120);
            SGW.Load();


            this.gridControlEx1.CommandStack.Enabled = true;
            this.gridControlEx1.TableStyle.HorizontalAlignment = Syncfusion.Windows.Forms.Grid.GridHorizontalAlignment.Center;

            for (int i = 2; i <= gridControlEx1.RowCount; i++)
            {
                draw_format(list[i - 2], i);
            }


            make_zebla();


            gridControlEx1.CommandStack.UndoStack.Clear();
            gridControlEx1.CommandStack.RedoStack.Clear();
        }





        /// <summary>
        /// Excel mode has no row validation; the save always proceeds.
        /// </summary>
        private bool check_data_rdiview_excel()
        {
            
            return true;
        }
        /// <summary>
        /// Checks only the enabled rows. Each must have a non-blank name that is unique among
        /// enabled rows (compared after whitespace removal) and, if its label cell has a value, a
        /// non-blank label. The first failure paints that row's number cell red, shows a message
        /// numbered from 1 (grid row 2 is "(1)"), and returns false. A cell whose CellValue is null
        /// is skipped, not treated as blank.
        /// </summary>
        private bool check_data_gridview()
        {

            // The header cell's color is used to reset the number cell of each row that passes,
            // which clears red marks left by an earlier failed check.
            Color Default_color = this.gridControlEx1[0, 0].BackColor;
            SortedSet<string> scehdule_index_list = new SortedSet<string>();

            for (int i = 2; i < gridControlEx1.RowCount+2; i++)
            {
                if (gridControlEx1[i, 1].Text == "true" || gridControlEx1[i, 1].Text == "True")
                {

                    if (null != gridControlEx1[i, 2].CellValue)
                    {
                        string tmp = gridControlEx1[i, 2].Text.RemoveWhitespace();
                        if (tmp == "")
                        {
                            gridControlEx1[i, 0].BackColor = Color.Red;
                            System.Windows.Forms.MessageBox.Show("(" + (i - 1).ToString() + ")" + rm.GetString("name_sb_set"));
                            return false;
                        }
                        if (scehdule_index_list.Contains(tmp))
                        {
                            gridControlEx1[i, 0].BackColor = Color.Red;
                            System.Windows.Forms.MessageBox.Show("(" + (i - 1).ToString() + ")" + tmp + ":" + rm.GetString("duplicatedshiftname"));
                            return false;
                        }
                        scehdule_index_list.Add(tmp);
                    }
                    if (null != gridControlEx1[i, 4].CellValue)
                    {
                        string tmp = gridControlEx1[i, 4].Text.RemoveWhitespace();
                        if (tmp == "")
                        {
                            gridControlEx1[i, 0].BackColor = Color.Red;
                            System.Windows.Forms.MessageBox.Show("(" + (i - 1).ToString() + ")" + rm.GetString("label_sb_set"));
                            return false;
                        }
                    }
                }
                gridControlEx1[i, 0].BackColor = Default_color;
            }
            return true;
        }


        /// <summary>
        /// Validates, then rebuilds list from every data row, enabled or not.
        /// </summary>
        private void save_data_grid()
        {

            if (check_data_gridview() == false)
            {
                return;
            }
   
            list = new List<task_object>();

            for (int i = 2; i <= gridControlEx1.RowCount; i++)
            {
                bool use = false;

                string tmp_use = gridControlEx1[i, 1].Text.RemoveWhitespace();
                use = (tmp_use == "True" || tmp_use == "true");

                string tmp_def_name = gridControlEx1[i, 2].Text.RemoveWhitespace();

                string tmp_color = gridControlEx1[i, 3].Text.RemoveWhitespace();

                string tmp_label = gridControlEx1[i, 4].Text.RemoveWhitespace();
                string tmp_work_hours = gridControlEx1[i, 5].Text.RemoveWhitespace();

                string tmp_auto_schedule = gridControlEx1[i, 6].Text.RemoveWhitespace();
                bool auto_schedule = (tmp_auto_schedule == "True" || tmp_auto_schedule == "true");

                // Work hours go back from text to quarter hours by splitting at the first ":".
                // Example: "1:30" gives 1 * 4 + 30 / 15 = 6. Text with no ":" makes Substring
                // throw, and the empty catch leaves -1, the "not set" value get_time_string shows
                // as blank.
                int tmp_work_hour_int = -1;
                if (tmp_work_hours != "")
                {
                    int hindex = tmp_work_hours.IndexOf(":");
                    int min_tmp;
                    int hour_tmp;
                    try
                    {
                        string hour_s = tmp_work_hours.Substring(0, hindex);
                        string min_s = tmp_work_hours.Substring(hindex + 1);
                        min_tmp = int.Parse(min_s);
                        hour_tmp = int.Parse(hour_s);
                        tmp_work_hour_int = hour_tmp * 4 + min_tmp / 15;
                    }
                    catch
                    {
                        
                    }

                }

                List<string> tmp_another_labels = new List<string>();
                List<string> tmp_another_colors = new List<string>();

                for (int j = 0; j < another_labels_size; j++)
                {
                    tmp_another_labels.Add(gridControlEx1[i, default_cols + 1 + j * 2].Text.RemoveWhitespace());
                    tmp_another_colors.Add(gridControlEx1[i, default_cols + 1 + j * 2 + 1].Text.RemoveWhitespace());
                }



                task_object to = new task_object(use, tmp_def_name, tmp_color, tmp_label, true);
                to.work_hours = tmp_work_hour_int;
                to.another_labels = tmp_another_labels;
                to.another_colors = tmp_another_colors;
                to.auto_schedule = auto_schedule;
                to.shift_ag_name = gridControlEx1[i, 7].Text;
                list.Add(to);
            }

            // With checkBox3 checked, every task must pass check_use_another_labels for the
            // current phases per day. &= keeps checking all tasks, and one failure blocks the
            // whole save, including the check box parameters.
            bool flag = true;
            if(checkBox3.CheckState == CheckState.Checked)
            {
                int phases = SingleA.get_phases_per_day();
                foreach (var it in list)
                {
                    flag &= it.check_use_another_labels(phases);
                }
            }
            if(true==flag)
            {
                SingleA.get_task_objects().set_members(SingleA, list);
                SingleA.get_task_objects().set_use_another_names_as_phased_task_label((checkBox3.CheckState == CheckState.Checked) ? 1 : 0);

                SingleA.SolP.set_parameter("notask_var_allowed_on_active_shifts", (checkBox1.CheckState == CheckState.Checked) ? 1 : 0);
                SingleA.SolP.set_parameter("notask_var_allowed_on_only_scheduled_task", (checkBox2.CheckState == CheckState.Checked) ? 1 : 0);

            }
            else
            {
                System.Windows.Forms.MessageBox.Show("Another labels should be fullfied in accordance with phases.\n");
            }
            // Runs whether or not the members were stored, so form8 refreshes even after the phase
            // check message.
            this.form8.update_reference(ChangedSource.TaskObjectChange);


        }
        /// <summary>
        /// Rebuilds list_excel from all data rows and stores it in SingleA's import pages.
        /// </summary>
        private void save_data_grid_excel()
        {
            if (check_data_rdiview_excel()==false)
            {
                return;
            }

            list_excel = new List<excel_import_page>();


            for (int i = 2; i <= gridControlEx1.RowCount; i++)
            {
                string tmp_use = gridControlEx1[i, 1].Text.RemoveWhitespace();
                bool use = (tmp_use == "True" || tmp_use == "true");

                string tmp_def_name = gridControlEx1[i, 2].Text.RemoveWhitespace();

                string tmp_page_type = gridControlEx1[i, 3].Text.RemoveWhitespace();

                string tmp_column = gridControlEx1[i, 4].Text.RemoveWhitespace();
                string tmp_column_type = gridControlEx1[i, 5].Text.RemoveWhitespace();

                string tmp_row = gridControlEx1[i, 6].Text.RemoveWhitespace();
                string tmp_row_type = gridControlEx1[i, 7].Text.RemoveWhitespace();


                List<string3> tmp_pack = new List<string3>();

                //members
                for (int j = 8; j < gridControlEx1.ColCount; j += 2)
                {
                    string header = "";
                    string member = gridControlEx1[i, j].Text.RemoveWhitespace();

                    string member_type = gridControlEx1[i, j + 1].Text.RemoveWhitespace() ;
                    if ( member_type.Length>=1)
                    {
                        string3 tmp_tmp = new string3(member_type,header,member);
                        tmp_pack.Add(tmp_tmp);
                    }



                }
    
                excel_import_page eip = new excel_import_page(tmp_def_name, tmp_page_type, new string2(tmp_column_type, tmp_column), new string2(tmp_row_type, tmp_row), tmp_pack, use);
       
                list_excel.Add(eip);
            }
            SingleA.get_excel_import_pages().set_members(list_excel);
        }





        /// <summary>
        /// Paints row i's cells in columns 1 to ColCount: even rows LightYellow, odd rows White, so
        /// row 2 is yellow and row 3 white. is_date is never set here, so the darker branch for
        /// columns from 6 on is not reached and both branches give the same stripes.
        /// </summary>
        public void make_zebla(int i)
        {
            string tmp_auto_schedule = gridControlEx1[i, 6].Text.RemoveWhitespace();
            bool is_date = false;

          

            for (int j = 1; j <= gridControlEx1.ColCount; j++)
            {
                if (j > default_cols - 1)
                {
                    if (is_date)
                    {
                        gridControlEx1[i, j].BackColor = Color.FromArgb(228, Color.Black);
                    }
                    else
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
                else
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
        }

        /// <summary>
        /// Restripes every data row, 2 to RowCount. This is needed after any row insert because
        /// colors are stored per cell and do not move with the stripe order.
        /// </summary>
        public void make_zebla()
        {
            for (int i = 2; i <= gridControlEx1.RowCount; i++)
            {
                make_zebla(i);
            }
        }




        /// <summary>
        /// Forwards to SGW, which exists only after a setup overload has run; calling this earlier
        /// throws.
        /// </summary>
        public void Save()
        {
            SGW.Save();
        }

        /// <summary>
        /// The same Set button commits either kind of data, depending on the mode chosen at setup.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if(excel_import)
            {
                save_data_grid_excel();
            }
            else
            {
                save_data_grid();
            }

        }

        private void button2_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = rm.GetString("excel_path");
            // Pre-fills the dialog from the stored import path. Path methods throw on malformed
            // paths, and the empty catch then just opens the dialog without a default.
            try
            {
                ofd.FileName = System.IO.Path.GetFileName(SingleA.get_excel_import_pages().import_file_path);
                ofd.InitialDirectory = System.IO.Path.GetDirectoryName(SingleA.get_excel_import_pages().import_file_path);
            }
            catch
            {

            }

            // The path is stored only when the user confirms; cancelling leaves the previous path
            // unchanged.
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                SingleA.get_excel_import_pages().import_file_path = ofd.FileName;
            }
        }

        /// <summary>
        /// Starts the import through SingleA using the stored settings; the grid is not saved
        /// first.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            SingleA.make_import(form8, rm);
        }

        /// <summary>
        /// Checking checkBox1 clears and hides checkBox2; unchecking only shows it again and does
        /// not restore its previous value.
        /// </summary>
        private void check_state_changed(object sender, EventArgs e)
        {
            if(checkBox1.CheckState==CheckState.Checked)
            {
                checkBox2.Checked = false;
                checkBox2.Visible = false;

            }
            else
            {
                checkBox2.Visible = true;
            }
        }
    }
}
