/*
 * Extends the Syncfusion grid with zebra row colouring, spreadsheet-like clipboard copy, paste and
 * clear, click-again-to-edit, and a right-click menu. The constructor applies the default settings
 * and hooks the click, draw and mouse events. A right click builds the menu: its copy, paste and
 * clear entries run private handlers, and its other entries appear only for the public handler
 * fields a host has assigned. Those handlers call get_selected_lines_columns to choose between
 * whole-row and cell mode, and move values through get_copy_string, set_cell_value and
 * clear_cell_value, which map checkbox, image and combo cells to and from text. Handlers that
 * change many rows recolour through make_zebla, which a host can replace by setting
 * make_zebla_Handler, and set_rm must be called before the first right click because every menu
 * label is read from that resource manager.
 */
using Syncfusion.Windows.Forms.Grid;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using ExtensionMethods;
using Syncfusion.XlsIO;
using Syncfusion.Windows.Forms;

namespace WindowsFormsApplication1
{
    /// <summary>
    /// Row 0 and column 0 act as the header row and header column throughout; the paste, clear and
    /// copy paths skip indexes below 1 when writing or reading selected cells.
    /// </summary>
    public class GridControlEx: GridControl
    {
        /// <summary>
        /// Host-supplied callbacks; each non-null one adds a right-click menu item that invokes it
        /// with this grid as sender. rowinsertHandler also decides whether the built-in row delete
        /// entry appears.
        /// </summary>
        public EventHandler rowaddHandler;
        public EventHandler clearHandler;
        public EventHandler dragoverHandler;
        public EventHandler rowinsertHandler;
        public EventHandler rowsinsertHandler;
        public EventHandler columninsertHandler;
        public EventHandler columndeleteHandler;
        /// <summary>
        /// When set, both whole-grid colouring overloads call it instead of their own colouring and
        /// return, so the host owns recolouring after paste, clear and delete.
        /// </summary>
        public EventHandler make_zebla_Handler;
        public EventHandler insert_primary_phase_Handler;
        public EventHandler delete_primary_phase_Handler;
        public EventHandler delete_option_phase_Handler;
        /// <summary>
        /// Source of the context menu's item labels; null until set_rm is called.
        /// </summary>
        private System.Resources.ResourceManager rm;
        public bool columinsert_enable = true;
        public bool rowinsert_enable = true;
        /// <summary>
        /// Row and column of the previous cell click, compared by gridControl1_CellClick to detect
        /// a second click on the same cell.
        /// </summary>
        private int cell_col;
        private int cell_row;

        public GridControlEx()
        {
            set_default_setting();
        }

        public void set_default_setting()
        {
            // Only the left button selects cells, leaving the right button free for the menu
            // opened in gridControl1_MouseClick.
            SelectCellsMouseButtonsMask = MouseButtons.Left;
            // Enabling the command stack records cell changes so they can be undone.
            CommandStack.Enabled = true;
            this[0, 0].HorizontalAlignment = GridHorizontalAlignment.Center;
            this.BaseStylesMap["Row Header"].StyleInfo.HorizontalAlignment = Syncfusion.Windows.Forms.Grid.GridHorizontalAlignment.Center;
            this.BaseStylesMap["Column Header"].StyleInfo.HorizontalAlignment = Syncfusion.Windows.Forms.Grid.GridHorizontalAlignment.Center;
            this.TableStyle.HorizontalAlignment = GridHorizontalAlignment.Center;
            this.TableStyle.VerticalAlignment = GridVerticalAlignment.Middle;
            this.VerticalThumbTrack = true;
            this.HorizontalThumbTrack = true;
            this.CellDrawn += new GridDrawCellEventHandler(this.gridControl1_CellDrawn);
            this.MouseClick += gridControl1_MouseClick;
            // Cells enter edit mode on a double click; gridControl1_CellClick adds a second single
            // click on the same cell as another way in.
            Model.Options.ActivateCurrentCellBehavior = Syncfusion.Windows.Forms.Grid.GridCellActivateAction.DblClickOnCell;
            this.CellClick += new GridCellClickEventHandler(gridControl1_CellClick);
            this.AllowDragSelectedRows = true;
            this.ShowColumnHeaders = true;
            this.ShowRowHeaders = true;
            ResizeColsBehavior = Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.ResizeAll | Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.InsideGrid | Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.OutlineBounds | Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.IgnoreHeaders;
        }
        public void set_height(int h)
        {
            DefaultRowHeight = h;
            // The loop includes index 0, so the column header row also takes height h, not just
            // the data rows.
            for (int i = 0; i <= RowCount; i++)
            {
                RowHeights[i] = h;
            }
        }
        public void set_rm(System.Resources.ResourceManager r){
            rm = r;
        }
        public void disable_row_drag_and_drop()
        {
            AllowDragSelectedRows = false;
        }
        public void set_columninsert_disable()
        {
            columinsert_enable = false;
        }
        public void set_rowinsert_disable()
        {
            rowinsert_enable = false;
        }
        /// <summary>
        /// Colours one row across columns 1..ColCount: even row indexes get light yellow and odd
        /// ones white, so rows 2, 3, 4 become yellow, white, yellow. The row header cell in column
        /// 0 changes only when draw_header is true, and then to a fixed colour.
        /// </summary>
        public void make_zebla(int i, bool draw_header = false)
        {
            if (draw_header)
            {
                this[i, 0].BackColor = Color.FromArgb((int)(((byte)(255))), ((int)(((byte)(238)))), ((int)(((byte)(234)))), ((int)(((byte)(216)))));
            }
            for (int j = 1; j <= this.ColCount; j++)
            {
                if (i % 2 == 0)
                {
                    this[i, j].BackColor = Color.LightYellow;
                }
                else
                {
                    this[i, j].BackColor = Color.White;
                }
            }
        }
        /// <summary>
        /// Same alternation as make_zebla, except that a checkbox cell whose text is exactly "true"
        /// or "True" is painted brown and skips the parity colour, so checked boxes stand out from
        /// the stripes.
        /// </summary>
        public void make_zebla_form3(int i, bool draw_header = false)
        {
            if (draw_header)
            {
                this[i, 0].BackColor = Color.FromArgb((int)(((byte)(255))), ((int)(((byte)(238)))), ((int)(((byte)(234)))), ((int)(((byte)(216)))));
            }
            for (int j = 1; j <= this.ColCount; j++)
            {
                if(this[i, j].CellType == GridCellTypeName.CheckBox)
                {
                    if (this[i, j].Text == "true" || this[i, j].Text == "True")
                    {
                        this[i, j].BackColor = Color.Brown;
                        continue;
                    }
                }
                if (i % 2 == 0)
                {
                    this[i, j].BackColor = Color.LightYellow;
                }
                else
                {
                    this[i, j].BackColor = Color.White;
                }
            }
        }
        /// <summary>
        /// Recolours every data row through make_zebla(i, draw_header) unless the host handler
        /// takes over.
        /// </summary>
        public void make_zebla(bool draw_header = false){
            if (make_zebla_Handler != null)
            {
                make_zebla_Handler(this, new System.EventArgs());
                return;
            }
            // Colouring starts at row 2, leaving rows 0 and 1 with their existing colours.
            for (int i = 2; i <= RowCount + 1; i++)
            {
                make_zebla(i, draw_header);
            }
        }
        public void make_zebla_from3()
        {
            if (make_zebla_Handler != null)
            {
                make_zebla_Handler(this, new System.EventArgs());
                return;
            }
            // Starts at row 3, so rows 0 to 2 keep their colours, and header cells are never
            // coloured here.
            for (int i = 3; i <= RowCount + 1; i++)
            {
                make_zebla_form3(i);
            }
        }


        /// <summary>
        /// Only two consecutive clicks on the same cell start editing; a click on any other cell in
        /// between replaces the remembered position, so returning to the first cell then needs yet
        /// another click.
        /// </summary>
        void gridControl1_CellClick(object sender, GridCellClickEventArgs e)
        {
            
            if (e.RowIndex == cell_row && e.ColIndex == cell_col) {
                if (!CurrentCell.IsEditing) { 
                    CurrentCell.BeginEdit();
                }
            }
            cell_col = e.ColIndex;
            cell_row = e.RowIndex;
        }


        private void gridControl1_CellDrawn(object sender, GridDrawCellEventArgs e)
        {
            // regardless of whether the current cell is in edit mode or not,
            // this makes sure the "selection brush" is always drawn on top of cells
            GridCurrentCell c = CurrentCell;
            if (e.RowIndex == c.RowIndex && e.ColIndex == c.ColIndex)
            {
                // The using block disposes the brush after each fill, since this runs for every
                // painted cell.
                using (SolidBrush b = new SolidBrush(AlphaBlendSelectionColor))
                {
                    e.Graphics.FillRectangle(b, e.Bounds);
                }
            }
        }
        /// <summary>
        /// Converts a cell to the text that copy writes: checkbox cells become exactly "true" or
        /// "false", image cells their ImageIndex number, all others their Text. set_cell_value
        /// reads the same forms, so copied values paste back into cells of the same type.
        /// </summary>
        private string get_copy_string(int idy, int idx)
        {
            if (this[idy, idx].CellType == GridCellTypeName.CheckBox)
            {
                if (this[idy, idx].Text == "true" || this[idy, idx].Text == "True")
                {
                    return "true";
                }
                else
                {
                    return "false";
                }
            }
            else if (this[idy, idx].CellType == GridCellTypeName.Image)
            {
                string s = this[idy, idx].ImageIndex.ToString();
                return s;
            }
            else
            {
                return this[idy, idx].Text;
            }
        }
        /// <summary>
        /// Computes the bounding box of the current cell and every selected range, returning its
        /// height in lines, its width in columns and its top row in row_min, overwriting whatever
        /// the caller passed. It returns true only when the box is one column wide at column 0,
        /// that is, when every covered cell is in the row header column, which copy and Clear treat
        /// as a whole-row selection.
        /// </summary>
        public bool get_selected_lines_columns(ref int lines, ref int columns, ref int row_min)
        {
            row_min = int.MaxValue;
            int row_max = -1;
            int col_min = int.MaxValue;
            int col_max = -1;

            // The box starts from the current cell, so with no selected ranges it is one by one at
            // the current cell.
            int cur_j = this.CurrentCell.ColIndex;
            int cur_k = this.CurrentCell.RowIndex;
            col_min = cur_j;
            col_max = cur_j;
            row_min = cur_k;
            row_max = cur_k;


            foreach (GridRangeInfo ss in this.Model.SelectedRanges)
            {
                for (int k = ss.Top; k <= ss.Bottom; k++)
                {
                    for (int j = ss.Left; j <= ss.Right; j++)
                    {
                        if (j < col_min)
                        {
                            col_min = j;
                        }
                        if (j > col_max)
                        {
                            col_max = j;
                        }
                    }
                    if (k < row_min)
                    {
                        row_min = k;
                    }
                    if (k > row_max)
                    {
                        row_max = k;
                    }
                }
            }
            lines = row_max - row_min + 1;
            columns = col_max - col_min + 1;
            if (columns == 1 && col_min == 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Pastes clipboard text, splitting it into lines on '\n' and into fields on '\t'.
        /// </summary>
        void Paste(object sender, System.EventArgs e)
        {
            string s = Clipboard.GetText();
            string[] lines = s.Split('\n');
            int cur_row = this.CurrentCell.RowIndex;
            int cur_col = this.CurrentCell.ColIndex;

            int lines_n = 0;
            int columns_n = 0;
            int cur_row_min = int.MaxValue;
            get_selected_lines_columns(ref lines_n, ref columns_n, ref cur_row_min);
            cur_row = cur_row_min;

            // This first pass finds the widest line's field count in col_n, the number of lines in
            // line_n and the last non-empty field in l.
            int col_n = 0;
            int line_n = 0;
            string l = "";
            foreach (string line in lines)
            {
                string[] cols = line.Split('\t');
                int col_n_ = 0;

                foreach (string col in cols)
                {
                    if (col != "")
                    {
                        l = col;
                    }
                    col_n_ += 1;
                    if (col_n_ > col_n)
                    {
                        col_n = col_n_;
                    }
                }
                line_n += 1;
            }

            // A lone value is spread over the selection. Example: "abc\n" splits into "abc" and
            // "", giving col_n 1, line_n 2, an empty second line and l "abc", so "abc" goes into
            // the current cell and every selected cell.
            if (col_n == 1 && ((line_n == 1) || (line_n == 2 && lines[1] == "" && l != "")))
            {
                //paste cell
                int cell_col2 = this.CurrentCell.ColIndex;
                int cell_row2 = this.CurrentCell.RowIndex;
                // Cells in the header row or column are never written.
                if (cell_col2 >= 1 && cell_row2 >= 1)
                {
                    set_cell_value(cell_row2, cell_col2, l.RemoveWhitespace());
                }

                //paste selected cell
                foreach (GridRangeInfo ss in this.Model.SelectedRanges)
                {
                    for (int k = ss.Top; k <= ss.Bottom; k++)
                    {
                        if (k < 1)
                        {
                            continue;
                        }
                        for (int j = ss.Left; j <= ss.Right; j++)
                        {
                            if (j < 1)
                            {
                                continue;
                            }
                            set_cell_value(k, j, l.RemoveWhitespace());
                        }
                    }
                }
                return;
            }

            //paste grid
            if (cur_row_min < 1)
            {
                return;
            }
            if (cur_col < 1)
            {
                cur_col = 1;
            }

            if (cur_col > this.ColCount)
            {
                return;
            }

            cur_row = cur_row_min;
            int ss_ = 0;

            // ss_ counts the lines consumed so far, so it equals the index of the current line.
            foreach (string line in lines)
            {
                if (!(cur_row > this.RowCount || line.Length <= 0))
                {
                    string[] cols = line.Split('\t');
                    int kk;
                    // Fields beyond the last column are dropped rather than wrapped onto the next
                    // row.
                    for (kk = 0; kk < cols.GetLength(0); kk++)
                    {
                        if (cur_col + kk > this.ColCount)
                        {
                            break;
                        }

                        set_cell_value(cur_row, cur_col + kk, cols[kk].RemoveWhitespace());
                    }
                    cur_row += 1;
                    ss_ += 1;
                }
                else
                {
                    // An empty line that is not the last one writes an empty value into the
                    // block's first column and moves down a row; the empty string after a trailing
                    // '\n' is the last line and ends the paste. Example: "a\tb\nc\td\n" fills two
                    // rows of two cells, then stops at the third, empty line. A non-empty line
                    // past RowCount also stops it, since rows are never added.
                    if (line.Length == 0 && lines.Length - 1 != ss_)
                    {
                        //empty last cell
                        set_cell_value(cur_row, cur_col, "");
                        cur_row += 1;
                        ss_ += 1;
                        continue;
                    }
                    else
                    {
                        //end of copied data
                        break;
                    }

                }
            }
            make_zebla(false);
            return;
        }
        /// <summary>
        /// Resets a cell by type: checkbox to "false", image to ImageIndex -1, combo to its first
        /// choice, others to empty text. A combo with an empty choice list keeps its value.
        /// </summary>
        private void clear_cell_value(int idy,int idx)
        {
            if (this[idy, idx].CellType == GridCellTypeName.CheckBox)
            {
                this[idy, idx].CellValue = "false";
            }
           else if (this[idy, idx].CellType == GridCellTypeName.Image)
            {
                this[idy, idx].ImageIndex = -1;
            }
           else if (this[idy, idx].CellType == GridCellTypeName.ComboBox) {

                System.Collections.Specialized.StringCollection l = this[idy, idx].ChoiceList;
                if (l.Count >= 1)
                {
                    this[idy, idx].Text = l[0];
                }
            }
            else
            {
                this[idy, idx].Text = "";
            }

        }

        /// <summary>
        /// Writes text into a cell by type, the inverse of get_copy_string; a checkbox is checked
        /// only for "true" or "True" and unchecked for anything else.
        /// </summary>
        private void set_cell_value(int idy, int idx , string s)
        {
            if (this[idy, idx].CellType == GridCellTypeName.CheckBox)
            {
                if (s == "true" || s == "True")
                {
                    this[idy, idx].CellValue = "true";
                }
                else
                {
                    this[idy, idx].CellValue = "false";
                }
            }
            else if (this[idy, idx].CellType == GridCellTypeName.Image)
            {
                // Text that does not parse as an integer, the empty string included, clears the
                // image by setting index -1.
                try
                {
                    int k = int.Parse(s);
                    this[idy, idx].ImageIndex = k;
                }
                catch
                {
                    this[idy, idx].ImageIndex = -1;
                }
            }
            else if (this[idy, idx].CellType == GridCellTypeName.ComboBox) {
                // A value not in the choice list is ignored, leaving the combo as it was.
                if (this[idy, idx].ChoiceList.Contains(s)) {
                    this[idy, idx].Text = s;
                }

            }
            else
            {
                this[idy, idx].Text = s;
            }

        }

        /// <summary>
        /// Clears columns 1..ColCount of the row; the row header in column 0 is left alone.
        /// </summary>
        public void clear_row(int row)
        {
            for (int j = 1; j <= this.ColCount; j++)
            {
                clear_cell_value(row, j);
            }
        }
        void Clear(object sender, System.EventArgs e) {


            int lines_n = 0;
            int columns_n = 0;
            int cur_row_min = int.MaxValue;
            // Whole-row mode: every row in the selected span is cleared, then the rows are
            // recoloured.
            if(get_selected_lines_columns(ref lines_n, ref columns_n, ref cur_row_min)){
                for (int k = cur_row_min; k < cur_row_min+lines_n; k++)
                {
                    clear_row(k);
                }
                make_zebla(false);


                return;
            }

            // Otherwise the current cell and each selected cell outside the header row and column
            // are cleared, and colours are not redrawn.
            int cell_col2 = this.CurrentCell.ColIndex;
            int cell_row2 = this.CurrentCell.RowIndex;
            if (cell_col2 >= 1 && cell_row2 >= 1)
            {
                clear_cell_value(cell_row2, cell_col2);
            }

            //delete selected cell
            foreach (GridRangeInfo ss in this.Model.SelectedRanges)
            {
                for (int k = ss.Top; k <= ss.Bottom; k++)
                {
                    if (k < 1)
                    {
                        continue;
                    }
                    for (int j = ss.Left; j <= ss.Right; j++)
                    {
                        if (j < 1)
                        {
                            continue;
                        }
                        clear_cell_value(k, j);
                    }
                }
            }
        }
        private void copy()
        {
            int lines_n = 0;
            int columns_n = 0;
            int cur_row_min=int.MaxValue;
            // Whole-row mode copies columns 1..ColCount of each selected row; every value, the
            // last included, is followed by a tab, and each row ends with '\n', so a row holding
            // "x" and "y" becomes "x\ty\t\n".
            if(get_selected_lines_columns(ref lines_n, ref columns_n, ref cur_row_min)){
                string ss = "";
                for (int k = cur_row_min; k < cur_row_min + lines_n; k++)
                {
                    for (int j = 1; j <= this.ColCount; j++)
                    {
                        string s2 = get_copy_string(k, j);
                        ss = ss + s2 + "\t";
                    }
                    ss += "\n";

                }
                Clipboard.SetDataObject(ss);
                return;
            }

            //複数列の場合の処理
            int count = 0;
            int count_row = 0;
            // Cells are collected by row, then by column, both in ascending order; a cell covered
            // by several ranges, or also being the current cell, is stored once because its key is
            // overwritten.
            SortedDictionary<int, SortedDictionary<int, string>> dic = new SortedDictionary<int, SortedDictionary<int, string>>();

            int cur_j = this.CurrentCell.ColIndex;
            int cur_k = this.CurrentCell.RowIndex;

            dic[cur_k] = new SortedDictionary<int, string>();

            dic[cur_k][cur_j] = get_copy_string(cur_k, cur_j);

            foreach (GridRangeInfo ss in this.Model.SelectedRanges)
            {
                for (int k = ss.Top; k <= ss.Bottom; k++)
                {
                    if (k < 1)
                    {
                        continue;
                    }
                    for (int j = ss.Left; j <= ss.Right; j++)
                    {
                        if (j < 1)
                        {
                            continue;
                        }

                        if (!dic.ContainsKey(k))
                        {
                            dic[k] = new SortedDictionary<int, string>();
                        }

                        count += 1;
                        if (count == columns_n)
                        {
                            dic[k][j] = get_copy_string(k, j);

                            count = 0;
                            count_row++;

                        }
                        else
                        {
                            dic[k][j] = get_copy_string(k, j);
                        }
                    }
                }
            }
            // Values are emitted row by row in column order, with '\n' after every columns_n
            // values and '\t' otherwise. Example: rows 1 and 2 of columns 2 and 3 holding a, b, c,
            // d give columns_n 2 and "a\tb\nc\td\n". The counter restarts per row, so a row with
            // fewer than columns_n values ends with a tab.
            string s = "";
            foreach (SortedDictionary<int, string> a in dic.Values)
            {
                int i = 0;
                foreach (string c in a.Values)
                {
                    s += c;
                    i += 1;
                    if (i == columns_n)
                    {
                        s += "\n"; i = 0;
                    }
                    else
                    {
                        s += "\t";
                    }
                }
            }
            Clipboard.SetDataObject(s);
        }
        /// <summary>
        /// Adapter that gives copy the menu item's event signature.
        /// </summary>
        void Copy(object sender, System.EventArgs e)
        {
            copy();
            return;
        }
        void row_insert(object sender, System.EventArgs e)
        {            
            return;
        }
        /// <summary>
        /// Deletes the current row and every selected row above index 1; nothing happens when the
        /// current cell is in row 0 or 1.
        /// </summary>
        void rows_delete(object sender, System.EventArgs e)
        {
            SortedSet<int> delete_rows = new SortedSet<int>();
            int cur_k = this.CurrentCell.RowIndex;


            if (cur_k  <= 1)
            {
                return;
            }

            delete_rows.Add(cur_k);

            foreach (GridRangeInfo ss in this.Model.SelectedRanges)
            {
                for (int k = ss.Top; k <= ss.Bottom; k++)
                {
                    if (k > 1)
                    {
                        delete_rows.Add(k);
                    }
                }
            }
            // Rows are removed from the highest index down so each removal leaves the indexes of
            // rows still to delete unchanged; RemoveRange(v, v) removes the single row v.
            foreach (int v in delete_rows.Reverse()){
                this.Rows.RemoveRange(v, v);
            }
            make_zebla(false);
        }
        /// <summary>
        /// On a right click, builds a new menu each time: copy, paste and clear always, then one
        /// entry per assigned handler field.
        /// </summary>
        private void gridControl1_MouseClick(object sender, MouseEventArgs e)
        {
            //右が押されたとき
            if (e.Button == MouseButtons.Right)
            {
                ContextMenuStrip MenuStrip1 = new ContextMenuStrip();
                MenuStrip1.Items.Add(rm.GetString("copy"), null, Copy);
                MenuStrip1.Items.Add(rm.GetString("paste"), null, Paste);
                MenuStrip1.Items.Add(rm.GetString("clear"), null, Clear);

                if(rowaddHandler != null)
                {
                    MenuStrip1.Items.Add(rm.GetString("addrow"), null, rowaddHandler);
                }
                if (rowinsertHandler != null)
                {
                    MenuStrip1.Items.Add(rm.GetString("insertrow"), null, rowinsertHandler);
                }
                if (columninsertHandler != null)
                {
                    MenuStrip1.Items.Add(rm.GetString("addcolumn"), null, columninsertHandler);
                }
                if (columndeleteHandler != null)
                {
                    MenuStrip1.Items.Add(rm.GetString("columndelete"), null, columndeleteHandler);
                }
                // The row delete entry is gated on rowinsertHandler rather than on a field of its
                // own.
                if (rowinsertHandler != null)
                {
                    MenuStrip1.Items.Add(rm.GetString("deleterows"), null, rows_delete);
                }
                if (rowsinsertHandler != null)
                {
                    MenuStrip1.Items.Add(rm.GetString("insertrows"), null, rowsinsertHandler);
                }
                if (insert_primary_phase_Handler != null)
                {
                    MenuStrip1.Items.Add(rm.GetString("insert_phase_primary"), null, insert_primary_phase_Handler);
                }
                if (delete_primary_phase_Handler != null)
                {
                    MenuStrip1.Items.Add(rm.GetString("delete_phase_primary"), null, delete_primary_phase_Handler);
                }
                if (delete_option_phase_Handler != null)
                {
                    MenuStrip1.Items.Add(rm.GetString("delete_phase_option"), null, delete_option_phase_Handler);
                }

                // This entry reuses the "deleterows" label.
                if (clearHandler != null) {
                    MenuStrip1.Items.Add(rm.GetString("deleterows"), null, clearHandler);
                }
                // The menu is shown first, then its Top and Left are set from MousePosition, which
                // is in screen coordinates.
                MenuStrip1.Show();
                Point p = MousePosition;
                MenuStrip1.Top = p.Y;
                MenuStrip1.Left = p.X;
            }
        }
    }
}
