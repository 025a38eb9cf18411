/*
 * Shows the macro list of a singleA as an editable grid and writes the edited rows back to it.
 * set_datagridview_from_singleA must run first: it stores the singleA and ResourceManager, copies
 * the macros into list, builds a two-row merged header and draws one data row per macro from row 2
 * down through draw_format. The grid's row insert and add events draw a blank default macro the
 * same way. Clicking the button checks the enabled rows and, if all pass, rebuilds list from every
 * row and makes it the singleA's macro members.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using ExtensionMethods;
using WindowsFormsApplication1;

namespace WindowsFormsApplication1
{
    public class define_page : UserControl
    {
        public excel_form ccf;
        public ResourceManager rm;
        public singleA SingleA;
        private SaveGridControlWidth SGW;
        private IContainer components;
        private SplitContainer splitContainer1;
        private TableLayoutPanel tableLayoutPanel1;
        private Button button1;
        private GridControlEx gridControlEx1;
        /// <summary>
        /// Mirror of the grid's data rows, filled from the singleA on load and rebuilt on save;
        /// list[k] belongs to grid row k + 2.
        /// </summary>
        public List<macro> list = new List<macro>();
        public define_page()
        {
            InitializeComponent();
        }
        private void row_insert(object sender, EventArgs e)
        {
            // Inserts above the current row; when the current cell is on row 0 nothing is
            // inserted, yet zebra striping still reruns.
            int i = gridControlEx1.CurrentCell.RowIndex;
            if (i >= 1)
            {
                SingleA.get_solutions();
                gridControlEx1.Rows.InsertRange(i, 1);
                StringCollection sc = make_type_options();
                draw_format(new macro(), i, sc);
            }
            gridControlEx1.make_zebla(false);
        }
        private void row_add(object sender, EventArgs e)
        {
            // RowCount + 1 is one past the last row, so the new row is appended at the end of the
            // grid.
            int i = gridControlEx1.RowCount + 1;
            if (i >= 1)
            {
                SingleA.get_solutions();
                gridControlEx1.Rows.InsertRange(i, 1);
                StringCollection sc = make_type_options();
                draw_format(new macro(), i, sc);
            }
            gridControlEx1.make_zebla(false);
        }
        private StringCollection make_type_options()
        {
            return new StringCollection() {
                rm.GetString("row"),rm.GetString("column"),rm.GetString("pair")
            };
        }
        /// <summary>
        /// Reverses the localized names shown in column 3; any text matching neither the pair nor
        /// the column name, including empty text, falls back to ROW.
        /// </summary>
        private macro.Type get_type(string s)
        {
            if (s == rm.GetString("pair")) return macro.Type.PAIR;
            if (s == rm.GetString("column")) return macro.Type.COLUMN;
            return macro.Type.ROW;
        }
        /// <summary>
        /// Formats grid row i from macro ma, which the caller must already have created: checkbox
        /// in column 1, name in column 2, type combo in column 3 using choices sc, value combo in
        /// column 4.
        /// </summary>
        public void draw_format(macro ma, int i, StringCollection sc)
        {
            gridControlEx1[i, 1].CellType = GridCellTypeName.CheckBox;
            // The checkbox stores the strings true and false, while the readers treat either True
            // or true as checked.
            gridControlEx1[i, 1].CheckBoxOptions = new GridCheckBoxCellInfo("true", "false", "", true);
            if (ma.use)
            { gridControlEx1[i, 1].CellValue = "True"; }
            else { gridControlEx1[i, 1].CellValue = "False"; }

            gridControlEx1[i, 2].CellValue = ma.def_name;

            switch (ma.type)
            {
                case macro.Type.ROW: gridControlEx1[i, 3].Text = rm.GetString("row"); break;
                case macro.Type.COLUMN: gridControlEx1[i, 3].Text = rm.GetString("column"); break;
                case macro.Type.PAIR: gridControlEx1[i, 3].Text = rm.GetString("pair"); break;
            }
            gridControlEx1[i, 3].CellType = GridCellTypeName.ComboBox;
            gridControlEx1[i, 3].ChoiceList = sc;

            StringCollection sc2 = new StringCollection();
            // Value choices are 0 through 36, 37 entries; the cell is still set to ma.value as it
            // is, even outside that range.
            for (int a = 0; a <= 36; a++)
            {
                sc2.Add(a.ToString());
            }
            gridControlEx1[i, 4].CellType = GridCellTypeName.ComboBox;
            gridControlEx1[i, 4].CellValue = ma.value.ToString();
            gridControlEx1[i, 4].ChoiceList = sc2;
        }
        public void set_datagridview_from_singleA(singleA SingleA_, excel_form ccf_, ResourceManager rm_)
        {
            SingleA = SingleA_;
            ccf = ccf_;
            rm = rm_;
            button1.Text = rm.GetString("set");
            macros macros = SingleA.get_macros();
            gridControlEx1.set_rm(rm);
            gridControlEx1.rowinsertHandler += row_insert;
            gridControlEx1.rowaddHandler += row_add;
            // A new list object is built, so a later save assigns a different list to the singleA
            // instead of editing the one read here.
            list = new List<macro>();
            foreach (macro ma in macros.members)
            {
                list.Add(ma);
            }
            
            // Rows 0 and 1 form the merged header, so k macros need rows 2 to k + 1 and RowCount
            // is k + 1. Example: 3 macros give RowCount 4 and data rows 2, 3 and 4.
            gridControlEx1.RowCount = list.Count + 1;
            gridControlEx1.ColCount = 4;

            button1.Text = rm.GetString("set");

            gridControlEx1.Rows.HeaderCount = 1;
            gridControlEx1[0, 0].Text = "No.";
            gridControlEx1[0, 1].Text = rm.GetString("enable");
            gridControlEx1[0, 2].Text = rm.GetString("macroname");
            gridControlEx1[0, 3].Text = rm.GetString("constraint_type");
            gridControlEx1[0, 4].Text = rm.GetString("value");

            gridControlEx1.ColWidths[1] = 50;
            gridControlEx1.ColWidths[2] = 140;
            gridControlEx1.ColWidths[3] = 140;
            gridControlEx1.ColWidths[4] = 140;

            // Created and loaded after the default widths above are set, so whatever Load applies
            // comes after those defaults.
            SGW = new SaveGridControlWidth("define", gridControlEx1, 140, 50, 50);
            SGW.Load();

            // Each covered range merges rows 0 and 1 of one column into a single header cell,
            // which is why data starts at row 2.
            gridControlEx1.Model.CoveredRanges.Add(GridRangeInfo.Cells(0, 0, 1, 0));
            gridControlEx1.Model.CoveredRanges.Add(GridRangeInfo.Cells(0, 1, 1, 1));
            gridControlEx1.Model.CoveredRanges.Add(GridRangeInfo.Cells(0, 2, 1, 2));
            gridControlEx1.Model.CoveredRanges.Add(GridRangeInfo.Cells(0, 3, 1, 3));
            gridControlEx1.Model.CoveredRanges.Add(GridRangeInfo.Cells(0, 4, 1, 4));

            StringCollection sc = make_type_options();

            for (int i = 2; i <= gridControlEx1.RowCount; i++)
            {
                // Grid row i shows list[i - 2]: row 2 holds the first macro.
                draw_format(list[i - 2], i, sc);
            }
            gridControlEx1.make_zebla(false);

            gridControlEx1.Cols.FrozenCount = 2;
            gridControlEx1.Rows.FrozenCount = 1;
            // Undo and redo recording is switched on only after the initial fill, so loading the
            // rows is not itself recorded.
            gridControlEx1.CommandStack.Enabled = true;
        }
        /// <summary>
        /// Checks only rows whose checkbox reads True or true: the name must be non-empty after
        /// whitespace removal and the value must parse as int. Stops at the first bad row, shows
        /// its number as i - 1 (grid row 2 is shown as 1) and returns false.
        /// </summary>
        private bool check_data_gridview()
        {
            for (int i = 2; i <= gridControlEx1.RowCount; i++)
            {
                string word1 = gridControlEx1[i, 1].Text.RemoveWhitespace();
                if (!(word1 == "True" || word1 == "true")) continue;
                if (gridControlEx1[i, 2].Text.RemoveWhitespace() == "")
                {
                    MessageBox.Show("(" + (i - 1).ToString() + ")" + rm.GetString("name_sb_set"));
                    return false;
                }
                try { int.Parse(gridControlEx1[i, 4].CellValue.ToString()); }
                catch { MessageBox.Show("(" + (i - 1).ToString() + ")" + rm.GetString("valueisinvalid")); return false; }
            }
            return true;
        }
        private void save_data_grid()
        {
            // Nothing is saved when any enabled row fails the check.
            if (!check_data_gridview()) return;
            list = new List<macro>();
            // Disabled rows are saved too; their value is never checked, so an unparsable one is
            // stored as 0.
            for (int i = 2; i <= gridControlEx1.RowCount; i++)
            {
                string word1 = gridControlEx1[i, 1].Text.RemoveWhitespace();
                bool use = (word1 == "True" || word1 == "true");
                string def_name = gridControlEx1[i, 2].Text.RemoveWhitespace();

                string t = gridControlEx1[i, 3].CellValue.ToString().Trim();
                macro.Type type = get_type(t);
                int value = 0;
                try { value = int.Parse(gridControlEx1[i, 4].CellValue.ToString()); }
                catch { }

                macro ma = new macro(use, def_name, type, value);
                list.Add(ma);
            }
            // The rebuilt list replaces the singleA's macro members as a whole.
            SingleA.get_macros().members = list;
        }
        private void button1_Click(object sender, EventArgs e)
        {
            save_data_grid();
        }

        private void gridControlEx1_CurrentCellControlGotFocus(object sender, ControlEventArgs e)
        {
        }

        private void gridControlEx1_CurrentCellStartEditing(object sender, CancelEventArgs e)
        {
        }
        /// <summary>
        /// Persists the current column widths; SGW exists only after set_datagridview_from_singleA
        /// has run.
        /// </summary>
        public void Save()
        {
            SGW.Save();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout: the button sits in the fixed top panel of a horizontal split, and the grid fills
        /// the lower panel with header styles and centred cells.
        /// </summary>
        private void InitializeComponent()
        {
            GridBaseStyle gridBaseStyle1 = new GridBaseStyle();
            GridBaseStyle gridBaseStyle2 = new GridBaseStyle();
            GridBaseStyle gridBaseStyle3 = new GridBaseStyle();
            GridBaseStyle gridBaseStyle4 = new GridBaseStyle();
            GridRangeStyle gridRangeStyle1 = new GridRangeStyle();
            GridRangeStyle gridRangeStyle2 = new GridRangeStyle();
            GridRangeStyle gridRangeStyle3 = new GridRangeStyle();
            GridRangeStyle gridRangeStyle4 = new GridRangeStyle();
            this.splitContainer1 = new SplitContainer();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.button1 = new Button();
            this.gridControlEx1 = new GridControlEx();
            ((ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((ISupportInitialize)(this.gridControlEx1)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.FixedPanel = FixedPanel.Panel1;
            this.splitContainer1.Location = new Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = Orientation.Horizontal;
            this.splitContainer1.Panel1.Controls.Add(this.tableLayoutPanel1);
            this.splitContainer1.Panel2.Controls.Add(this.gridControlEx1);
            this.splitContainer1.Size = new Size(797, 423);
            this.splitContainer1.SplitterDistance = 41;
            this.splitContainer1.TabIndex = 0;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            this.tableLayoutPanel1.Controls.Add(this.button1, 0, 0);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new Size(797, 41);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // button1
            // 
            this.button1.Dock = DockStyle.Fill;
            this.button1.Location = new Point(3, 3);
            this.button1.Name = "button1";
            this.button1.Size = new Size(193, 35);
            this.button1.TabIndex = 0;
            this.button1.Text = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // gridControlEx1
            // 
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
            this.gridControlEx1.ColWidthEntries.AddRange(new GridColWidth[] {
            new GridColWidth(0, 35)});
            this.gridControlEx1.Dock = DockStyle.Fill;
            this.gridControlEx1.HorizontalThumbTrack = true;
            this.gridControlEx1.Location = new Point(0, 0);
            this.gridControlEx1.Name = "gridControlEx1";
            gridRangeStyle1.Range = GridRangeInfo.Table();
            gridRangeStyle1.StyleInfo.HorizontalAlignment = GridHorizontalAlignment.Center;
            gridRangeStyle1.StyleInfo.VerticalAlignment = GridVerticalAlignment.Middle;
            gridRangeStyle2.Range = GridRangeInfo.Cell(0, 0);
            gridRangeStyle2.StyleInfo.HorizontalAlignment = GridHorizontalAlignment.Center;
            gridRangeStyle3.Range = GridRangeInfo.Table();
            gridRangeStyle3.StyleInfo.HorizontalAlignment = GridHorizontalAlignment.Center;
            gridRangeStyle3.StyleInfo.VerticalAlignment = GridVerticalAlignment.Middle;
            gridRangeStyle4.Range = GridRangeInfo.Cell(0, 0);
            gridRangeStyle4.StyleInfo.HorizontalAlignment = GridHorizontalAlignment.Center;
            this.gridControlEx1.RangeStyles.AddRange(new GridRangeStyle[] {
            gridRangeStyle1,
            gridRangeStyle2,
            gridRangeStyle3,
            gridRangeStyle4});
            this.gridControlEx1.RowHeightEntries.AddRange(new GridRowHeight[] {
            new GridRowHeight(0, 25)});
            this.gridControlEx1.SelectCellsMouseButtonsMask = MouseButtons.Left;
            this.gridControlEx1.SerializeCellsBehavior = GridSerializeCellsBehavior.SerializeAsRangeStylesIntoCode;
            this.gridControlEx1.Size = new Size(797, 378);
            this.gridControlEx1.SmartSizeBox = false;
            this.gridControlEx1.TabIndex = 0;
            this.gridControlEx1.Text = "gridControlEx1";
            this.gridControlEx1.UseRightToLeftCompatibleTextBox = true;
            this.gridControlEx1.VerticalThumbTrack = true;
            this.gridControlEx1.CurrentCellStartEditing += new CancelEventHandler(this.gridControlEx1_CurrentCellStartEditing);
            this.gridControlEx1.CurrentCellControlGotFocus += new ControlEventHandler(this.gridControlEx1_CurrentCellControlGotFocus);
            // 
            // define_page
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "define_page";
            this.Size = new Size(797, 423);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            ((ISupportInitialize)(this.gridControlEx1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
