/*
 * Provides a reusable grid editor control: a Syncfusion grid under a one-row strip holding a check
 * box, a button, a text box and a hidden tool strip, plus MyEventArgs as a small immutable event
 * payload. The host must call set_datagridview_from_singleA before the first right-click, because
 * that call supplies the ResourceManager used for every label and menu caption. The host may also
 * set the public EventHandler fields to add row and column commands. A right-click builds a
 * context menu whose copy, paste, clear and delete-rows commands read the current cell plus the
 * selected ranges, convert between typed cells and tab/newline text, and then re-stripe rows
 * through make_zebla. The cell-editing commands skip row 0 and column 0, while deletion and
 * striping also leave row 1 alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using Syncfusion.Windows.Forms.Grid;
using System.Resources;

using ExtensionMethods;

using static ExtensionMethods.MyExtensions;
using System.Data;

namespace WindowsFormsApplication1
{
    /// <summary>
    /// Immutable payload: the three values are fixed in the constructor and exposed only through
    /// getters.
    /// </summary>
    public class MyEventArgs : EventArgs
    {
        private readonly int _TestNumValue;
        private readonly string _TestStringValue;
        private readonly bool _use;
        public MyEventArgs(int TestNumValue, string TestStringValue, bool use)
        {
            _TestNumValue = TestNumValue;
            _TestStringValue = TestStringValue;
            _use = use;
        }

        public int TestNumValue
        {
            get { return _TestNumValue; }
        }

        public string TestStringValue
        {
            get { return _TestStringValue; }
        }
        public bool use
        {
            get { return _use; }
        }
    }

    public partial class constraint_base : UserControl
    {
        /// <summary>
        /// Stays null until set_datagridview_from_singleA runs, and gridControl1_MouseClick
        /// dereferences it for every menu caption.
        /// </summary>
        private System.Resources.ResourceManager rm;
        private singleA SingleA;
        /// <summary>
        /// Hooks the host can set. Each non-null row/column handler becomes a context-menu item's
        /// click handler, and a non-null make_zebla_Handler takes over striping entirely.
        /// </summary>
        public EventHandler rowinsertHandler, columninsertHandler, columndeleteHandler, make_zebla_Handler, rowaddHandler,rowsaddHandler;
        public constraint_base()
        {
            InitializeComponent();
        }
        /// <summary>
        /// One-time setup that must follow construction. It stores the resource manager, localizes
        /// the check box and button, hides the tool strip container and configures grid behaviour
        /// and header/table alignment.
        /// </summary>
        public void set_datagridview_from_singleA(singleA SingleA_, ResourceManager rm_)
        {
            SingleA = SingleA_;
            rm = rm_;
            checkBox1.Text = rm.GetString("enable");
            button1.Text = rm.GetString("set");
            toolStripContainer1.Visible = false;
            this.gridControl1.VerticalThumbTrack = true;
            this.gridControl1.HorizontalThumbTrack = true;
            gridControl1.SelectCellsMouseButtonsMask = System.Windows.Forms.MouseButtons.Left;
            // Turns on the grid's command stack, so edits made through the grid can be recorded by
            // it.
            this.gridControl1.CommandStack.Enabled = true;
            gridControl1[0, 0].HorizontalAlignment = Syncfusion.Windows.Forms.Grid.GridHorizontalAlignment.Center;
            gridControl1.BaseStylesMap["Row Header"].StyleInfo.HorizontalAlignment = Syncfusion.Windows.Forms.Grid.GridHorizontalAlignment.Center;
            gridControl1.BaseStylesMap["Column Header"].StyleInfo.HorizontalAlignment = Syncfusion.Windows.Forms.Grid.GridHorizontalAlignment.Center;
            gridControl1.TableStyle.HorizontalAlignment = Syncfusion.Windows.Forms.Grid.GridHorizontalAlignment.Center;
            gridControl1.TableStyle.VerticalAlignment = Syncfusion.Windows.Forms.Grid.GridVerticalAlignment.Middle;
            // Editing normally starts on a double click; gridControl1_CellClick adds a second way,
            // a click on the cell that was clicked last.
            gridControl1.Model.Options.ActivateCurrentCellBehavior = GridCellActivateAction.DblClickOnCell;
            gridControl1.ResizeColsBehavior = GridResizeCellsBehavior.InsideGrid | GridResizeCellsBehavior.OutlineHeaders | GridResizeCellsBehavior.OnlyHeaders | GridResizeCellsBehavior.IgnoreHeaders;
        }
        public CheckBox get_checkbox()
        {
            return checkBox1;
        }
        public TextBox get_textbox()
        {
            return textBox1;
        }
        public Button get_button1()
        {
            return button1;
        }
        public TableLayoutPanel get_table_layout()
        {
            return tableLayoutPanel1;
        }
        public GridControl get_grid()
        {
            return gridControl1;
        }
        public ToolStripContainer get_toolstripcontainter()
        {
            return toolStripContainer1;
        }
        public ToolStrip get_toostrip()
        {
            return toolStrip1;
        }
        private void gridControl1_ResizingColumns(object sender, Syncfusion.Windows.Forms.Grid.GridResizingColumnsEventArgs e)
        {
        }
        /// <summary>
        /// Paints one row from column 1 to ColCount, with even rows light yellow and odd rows
        /// white. For example, row 4 turns yellow and row 5 turns white.
        /// </summary>
        public void make_zebla(int i)
        {
            for (int j = 1; j <= gridControl1.ColCount; j++)
            {
                if ((i % 2) == 0)
                {
                    gridControl1[i, j].BackColor = Color.LightYellow;
                }
                else
                    gridControl1[i, j].BackColor = Color.White;
            }
        }
        /// <summary>
        /// Re-stripes after any change that can shift row parity. If the host set
        /// make_zebla_Handler, only that handler runs; otherwise rows 2..RowCount are painted, so
        /// row 1 keeps its own colour.
        /// </summary>
        public void make_zebla()
        {
            if (make_zebla_Handler != null)
            {
                make_zebla_Handler(this, new EventArgs());
                return;
            }
            for (int i = 2; i <= gridControl1.RowCount; i++)
            {
                make_zebla(i);
            }
        }
        private void gridControl1_ResizingRows(object sender, Syncfusion.Windows.Forms.Grid.GridResizingRowsEventArgs e)
        {
        }
        /// <summary>
        /// Runs after each cell is drawn and overlays the current cell with the grid's alpha-blend
        /// selection colour, so the focused cell stays highlighted even when it lies outside the
        /// selection.
        /// </summary>
        private void gridControl1_CellDrawn(object sender, Syncfusion.Windows.Forms.Grid.GridDrawCellEventArgs e)
        {
            var cur = gridControl1.CurrentCell;
            if (e.RowIndex == cur.RowIndex && e.ColIndex == cur.ColIndex)
            {
                using (SolidBrush br = new SolidBrush(gridControl1.AlphaBlendSelectionColor))
                {
                    e.Graphics.FillRectangle(br, e.Bounds);
                }
            }
        }
        /// <summary>
        /// Turns a cell into clipboard text by cell type. A check box gives "true" only for
        /// "true"/"True" text and "false" otherwise, an image cell gives its ImageIndex as digits,
        /// and any other cell gives its Text.
        /// </summary>
        private string get_copy_string(int idy, int idx)
        {
            if (gridControl1[idy, idx].CellType == GridCellTypeName.CheckBox)
            {
                if (gridControl1[idy, idx].Text == "true" || gridControl1[idy, idx].Text == "True")
                { return "true"; }
                return "false";
            }
            else if (gridControl1[idy, idx].CellType == GridCellTypeName.Image)
            {
                return gridControl1[idy, idx].ImageIndex.ToString();
            }
            {
                return gridControl1[idy, idx].Text;
            }
        }
        /// <summary>
        /// Inverse of get_copy_string. Check boxes accept "true"/"True" and otherwise become
        /// "false". Image cells take the parsed index or fall back to -1 when parsing fails. Combo
        /// boxes ignore any value that is not in their ChoiceList, so the old text stays.
        /// </summary>
        private void set_cell_value(int idy, int idx, string s)
        {
            if (gridControl1[idy, idx].CellType == GridCellTypeName.CheckBox)
            {
                if (s == "true" || s == "True")
                {
                    gridControl1[idy, idx].CellValue = "true";
                }
                else
                {
                    gridControl1[idy, idx].CellValue = "false";

                }
            }
            else if (gridControl1[idy, idx].CellType == GridCellTypeName.Image)
            {
                try
                {
                    int k = int.Parse(s);
                    gridControl1[idy, idx].ImageIndex = k;
                }
                catch
                {
                    gridControl1[idy, idx].ImageIndex = -1;
                }
            }
            else if (gridControl1[idy, idx].CellType == GridCellTypeName.ComboBox)
            {
                if (gridControl1[idy, idx].ChoiceList.Contains(s))
                {
                    gridControl1[idy, idx].Text = s;
                }

            }
            else
            {
                gridControl1[idy, idx].Text = s;
            }
        }
        /// <summary>
        /// Resets a cell to its type's empty value: an unchecked box, image index -1, the first
        /// combo choice, or empty text. A combo box with no choices is left unchanged.
        /// </summary>
        private void clear_cell_value(int idy, int idx)
        {
            if (gridControl1[idy, idx].CellType == GridCellTypeName.CheckBox)
            {
                gridControl1[idy, idx].CellValue = "false";
            }
            else if (gridControl1[idy, idx].CellType == GridCellTypeName.Image)
            {
                gridControl1[idy, idx].ImageIndex = -1;
            }
            else if (gridControl1[idy, idx].CellType == GridCellTypeName.ComboBox)
            {
                var choices = gridControl1[idy, idx].ChoiceList;
                if (choices.Count >= 1)
                {
                    gridControl1[idy, idx].Text = choices[0];
                }
            }
            else
            {
                gridControl1[idy, idx].Text = "";
            }


        }
        public void clear_row(int row)
        {
            for (int i = 1; i <= gridControl1.ColCount; i++)
            {
                clear_cell_value(row, i);
            }
        }
        /// <summary>
        /// Copies in one of two ways. A whole-row selection, detected by get_selected_lines_columns
        /// returning true, copies every column of each row, with each value followed by a tab and
        /// each row ending in a newline. Otherwise only the current cell and the selected cells are
        /// copied.
        /// </summary>
        private void copy()
        {
            int lines = 0, columns = 0,row_min= int.MaxValue;
            if (get_selected_lines_columns(ref lines, ref columns,ref row_min))
            {
                string a = "";
                for (int i = row_min; i < row_min + lines; i++)
                {
                    for (int j = 1; j <= gridControl1.ColCount; j++)
                    {
                        var ss = get_copy_string(i, j);
                        a += (ss + "\t");
                    }
                    a += "\n";
                }
                Clipboard.SetDataObject(a);
                return;
            }

            // Collects cells by row and then by column in sorted dictionaries, so the output order
            // is row-major whatever order the ranges were selected in. The current cell is added
            // first and cells in row 0 or column 0 are left out.
            int c = 0, l = 0;
            SortedDictionary<int, SortedDictionary<int, string>> set_content = new SortedDictionary<int, SortedDictionary<int, string>>();
            var cur_coulmn = gridControl1.CurrentCell.ColIndex;
            var cur_row= gridControl1.CurrentCell.RowIndex;
            set_content[cur_row] = new SortedDictionary<int, string>();
            set_content[cur_row][cur_coulmn] = get_copy_string(cur_row, cur_coulmn);
            foreach (GridRangeInfo item in gridControl1.Model.SelectedRanges)
            {
                for(int i= item.Top; i<=item.Bottom; i++)
                {
                    if (i < 1) continue;
                    for (int j = item.Left; j <= item.Right; j++)
                    {
                        if (j < 1) continue;
                        if (!set_content.ContainsKey(i))
                        {
                            set_content[i] = new SortedDictionary<int, string>();
                        }
                        if (++l == columns)
                        {
                            set_content[i][j] = get_copy_string(i, j);
                            c++;
                            l = 0;
                        }
                        else
                            set_content[i][j] = get_copy_string(i, j);

                    }
                }
            }
            // Joins each row's values with tabs and adds a newline after every run of `columns`
            // values. With rows 2–3 and columns 1–2 selected (columns = 2), the result is
            // "a\tb\nc\td\n".
            string temp = "";
            foreach (var d in set_content.Values)
            {
                int s = 0;
                foreach (var color in d.Values)
                {
                    temp += color;
                    if (++s == columns)
                    {
                        temp += "\n";
                        s = 0;
                    }
                    else temp += "\t";
                }
            }
            Clipboard.SetDataObject(temp);
        }
        private void Copy(object sender, EventArgs e)
        {
            copy();
        }
        private void row_insert(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Deletes the current row and every selected row, but does nothing when the current row is
        /// 0 or 1, and it never deletes rows 0 or 1. The SortedSet removes duplicate rows from
        /// overlapping ranges.
        /// </summary>
        private void rows_delete(object sender, EventArgs e)
        {
            SortedSet<int> delete_list = new SortedSet<int>();
            var cur = gridControl1.CurrentCell.RowIndex;
            if (cur <= 1) return;
            delete_list.Add(cur);
            foreach (GridRangeInfo item in gridControl1.Model.SelectedRanges)
            {
                for (int i = item.Top; i <= item.Bottom; i++)
                {
                    if (i <= 1) continue;
                    delete_list.Add(i);
                }
            }
            // Deletion runs from the highest index down, so removing one row never shifts the
            // index of a row still waiting to be removed.
            foreach(var i in delete_list.Reverse())
                gridControl1.Rows.RemoveRange(i,i);
            make_zebla();
        }
        /// <summary>
        /// Computes the bounding box of the current cell and all selected ranges. It returns the
        /// number of rows, the number of columns and the top row through the refs. It returns true
        /// only when the box is one column wide and that column is 0. Example: current cell (3,0)
        /// and a range of rows 3–5 in column 0 give lines = 3, columns = 1, row_min = 3 and true.
        /// </summary>
        public bool get_selected_lines_columns(ref int lines,ref int columns,ref int row_min)
        {
            row_min = int.MaxValue;
            int row_max = -1,column_min= int.MaxValue, column_max= -1;
            var cur_coulmn = gridControl1.CurrentCell.ColIndex;
            var cur_row = gridControl1.CurrentCell.RowIndex;
            column_min= cur_coulmn; column_max=cur_coulmn;
            row_min= cur_row; row_max=cur_row;
            foreach (GridRangeInfo item in gridControl1.Model.SelectedRanges)
            {
                for (int i = item.Top; i <= item.Bottom; i++)
                {
                    for (int j = item.Left; j <= item.Right; j++)
                    {
                        if (j < column_min) column_min = j;
                        if (j > column_max) column_max = j;
                    }
                    if (i < row_min) row_min = i;
                    if (i > row_max) row_max = i;
                }
            }
            lines = (row_max - row_min + 1);
            columns = (column_max - column_min + 1);
            if (columns == 1&& column_min==0) return true;
            return false;
        }
        private void Paste(object sender, EventArgs e)
        {
            // Only '\n' splits lines, so with CRLF text each line's last field still carries its
            // '\r' when it reaches RemoveWhitespace.
            string[] lines = Clipboard.GetText().Split(new char[] { '\n' });

            int row_s = gridControl1.CurrentCell.RowIndex;
            int col_s = gridControl1.CurrentCell.ColIndex;
            int lines_ = 0, columns_ = 0,row_min= int.MaxValue;
            get_selected_lines_columns(ref lines_, ref columns_,ref row_min);
            row_s = row_min;
            int max_columns = 0, lines_num = 0;
            string aa = "";
            // First pass: finds the widest line (max_columns) and the line count, and keeps in aa
            // the last non-empty field seen.
            foreach (string s in lines)
            {
                string[] cols = s.Split(new char[] { '\t' });
                int column_num = 0;
                foreach (var sss in cols)
                {
                    if (sss != "")
                    {
                        aa = sss;
                        
                    }
                    column_num++;
                    if (column_num > max_columns) max_columns = column_num;
                }
                lines_num++;
            }
            // A single value, either one line or one line followed by a trailing newline, is
            // written to the current cell and to every selected cell, as a fill.
            if(max_columns == 1)
            {
                if (lines_num == 1 ||(lines_num==2 && lines[1]== "" && aa != ""))
                {
                    var cur_coulmn = gridControl1.CurrentCell.ColIndex;
                    var cur_row = gridControl1.CurrentCell.RowIndex;
                    if (cur_coulmn >= 1 && cur_row >= 1)
                        set_cell_value(cur_row, cur_coulmn, aa.RemoveWhitespace());
                    foreach (GridRangeInfo item in gridControl1.Model.SelectedRanges)
                    {

                        for (int i = item.Top; i <= item.Bottom; i++)
                        {
                            if (i < 1) continue;
                            for(int j= item.Left; j <= item.Right; j++)
                            {
                                if (j < 1) continue;
                                set_cell_value(i, j, aa.RemoveWhitespace());
                            }
                        }
                    }
                    make_zebla();
                    return;
                }
            }
            // Block paste: writes the text starting at the top selected row and the current column
            // (raised to at least 1). Fields that would pass ColCount are dropped.
            if (row_min < 1) return;
            if (col_s < 1) col_s = 1;
            if (col_s > gridControl1.ColCount) return;
            row_s = row_min;

            // Counts the lines handled so far, so `empty == lines.Length - 1` means the current
            // line is the last one.
            int empty = 0;
            foreach(string s in lines)
            {
                if (row_s <= gridControl1.RowCount && s.Length > 0)
                {
                    string[] cols = s.Split(new char[] { '\t' });
                    for (int j = 0; j < cols.GetLength(0); j++)
                    {
                        if ((col_s + j) > gridControl1.ColCount) break;
                        set_cell_value(row_s, col_s+j, cols[j].RemoveWhitespace());
                    }
                    row_s++; empty++;
                }
                else
                {
                    // An empty line in the middle blanks the first target cell and moves down a
                    // row. Paste stops at a line that falls past RowCount, or at the final empty
                    // line. For example, "a\tb\nc\td\n" splits into three lines, and the third is
                    // skipped rather than blanking a row.
                    if (s.Length != 0 || empty == lines.Length - 1 || row_s > gridControl1.RowCount)
                    {
                        break;
                    }
                    set_cell_value(row_s, col_s,"");
                    row_s++; empty++;
                }
            }
            make_zebla();
        }
        /// <summary>
        /// Whole-row selections clear every column of each selected row. Otherwise only the current
        /// cell and the selected cells are cleared, skipping row 0 and column 0. Both paths
        /// re-stripe afterwards.
        /// </summary>
        private void Clear(object sender, EventArgs e)
        {
            int lines = 0, columns = 0,row_min= int.MaxValue;
            if (get_selected_lines_columns(ref lines, ref columns,ref row_min))
            {
                for (int i = row_min; i < row_min + lines; i++)
                {
                    clear_row(i);
                }
                make_zebla();
                return;
            }
            var cur_coulmn = gridControl1.CurrentCell.ColIndex;
            var cur_row = gridControl1.CurrentCell.RowIndex;
            if (cur_coulmn >= 1 && cur_row >= 1)
                clear_cell_value(cur_row, cur_coulmn);
            foreach (GridRangeInfo item in gridControl1.Model.SelectedRanges)
            {

                for (int i = item.Top; i <= item.Bottom; i++)
                {
                    if (i < 1) continue;
                    for (int j = item.Left; j <= item.Right; j++)
                    {
                        if (j < 1) continue;
                        clear_cell_value(i, j);
                    }
                }
                
            }
            make_zebla();
        }
        /// <summary>
        /// Builds a new context menu on each right-click. Copy, paste, clear, insert row and delete
        /// rows are always listed. Add row, add 10 rows, insert column and delete column appear
        /// only when the host set the matching handler.
        /// </summary>
        private void gridControl1_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                ContextMenuStrip cms = new ContextMenuStrip();

                cms.Items.Add(rm.GetString("copy"), (Image)null, Copy);
                cms.Items.Add(rm.GetString("paste"), (Image)null, Paste);
                cms.Items.Add(rm.GetString("clear"), (Image)null, Clear);
                if (rowaddHandler != null) { 
                cms.Items.Add(rm.GetString("addrow"), (Image)null, rowaddHandler);
                }
                if (rowsaddHandler != null)
                {
                    cms.Items.Add(rm.GetString("add10rows"), (Image)null, rowsaddHandler);
                }
                cms.Items.Add(rm.GetString("insertrow"), (Image)null, rowinsertHandler);
                if (columninsertHandler != null)
                {
                    cms.Items.Add(rm.GetString("insertcolumn"), (Image)null, columninsertHandler);
                }
                if (columndeleteHandler != null)
                {
                    cms.Items.Add(rm.GetString("deletecolumn"), (Image)null, columndeleteHandler);
                }
                cms.Items.Add(rm.GetString("deleterows"), (Image)null, rows_delete);
                cms.Show();
                // Moves the menu to the mouse position after Show.
                var mp = Control.MousePosition;
                cms.Top = mp.Y;
                cms.Left = mp.X;
            }
        }

        /// <summary>
        /// Moving rows changes which rows are even and odd, so the stripes are repainted.
        /// </summary>
        private void gridControl1_RowsMoved(object sender, GridRangeMovedEventArgs e)
        {
            make_zebla();
        }
        /// <summary>
        /// Row and column of the last clicked cell. Both start at 0 until the first click.
        /// </summary>
        private int cell_col, cell_row;
        private void gridControl1_CurrentCellControlGotFocus(object sender, ControlEventArgs e)
        {
        }

        /// <summary>
        /// A click on the same cell as the previous click starts editing if the cell is not already
        /// editing. This works together with the double-click activation set in
        /// set_datagridview_from_singleA.
        /// </summary>
        private void gridControl1_CellClick(object sender, GridCellClickEventArgs e)
        {
            if (e.RowIndex == cell_row && e.ColIndex == cell_col)
            {
                if (!gridControl1.CurrentCell.IsEditing)
                {
                    gridControl1.CurrentCell.BeginEdit();
                }
            }
            cell_col = e.ColIndex; cell_row = e.RowIndex;
        }

        private void gridControl1_ColWidthsChanging(object sender, Syncfusion.Windows.Forms.Grid.GridRowColSizeChangingEventArgs e)
        {
        }

    }
}
