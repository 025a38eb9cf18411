/*
 * Shows the non-predefined date objects of a singleA settings object in a two-column grid, with an
 * enable checkbox and a name, beside a year_calendar. set_datagridview_from_singleA must run
 * first: it stores the settings and resource manager, hooks the grid's add and clear handlers and
 * fills the grid. Clicking a row opens that row's dates in the calendar under the row's 0-based
 * list index, and select_days writes a date list back to list and to the settings by that index.
 * Removing and moving rows update the grid, then the settings, then rebuild list, which must stay
 * aligned with the grid rows.
 */
using ExtensionMethods;
using Newtonsoft.Json;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Resources;
using System.Text;
using System.Windows.Forms;

namespace WindowsFormsApplication1
{
	public class UserControl7 : UserControl
	{
		public UserControl7()
		{
			InitializeComponent();
		}

		private singleA SingleA;
		private ResourceManager rm;
		private Form2 form2;
		private IContainer components;
		private SplitContainer splitContainer1;
		private year_calendar year_calendar1;
		private GridControlEx gridControlEx1;
		/// <summary>
		/// Non-predefined date objects in settings order; entry k belongs to grid row k + 1.
		/// </summary>
		List<date_object> list = new List<date_object>();

		/// <summary>
		/// Grid row i shows list[i - 1], because row 0 is the header. Checkbox values are kept as
		/// the strings "true" and "false".
		/// </summary>
		private void draw_format(date_object Do, int i)
		{
			gridControlEx1[i, 1].CellType = GridCellTypeName.CheckBox;
			gridControlEx1[i, 1].CheckBoxOptions = new GridCheckBoxCellInfo("true", "false", "", true);
			if (Do.use == true)
				gridControlEx1[i, 1].CellValue = "true";
			else
				gridControlEx1[i, 1].CellValue = "false";
			gridControlEx1[i, 2].Text = Do.def_name;
		}

		public void initialize_datagridview()
		{
			list.Clear();
			// Header labels come from the resource manager, so rm must already be set.
			gridControlEx1[0, 1].Text = rm.GetString("enable");
			gridControlEx1[0, 2].Text = rm.GetString("userdefineddates");
			gridControlEx1.EnterKeyBehavior = GridDirectionType.Down;
			foreach (date_object Do in SingleA.get_date_objects().members)
			{
				// Only non-predefined objects are listed, so list positions count non-predefined
				// objects only.
				if (Do.predefined == false)
					list.Add(Do);
			}
			// RowCount excludes the header, so rows 1 to list.Count map one-to-one onto list.
			gridControlEx1.RowCount = list.Count;
			for (int i = 1; i <= gridControlEx1.RowCount; i++)
				draw_format(list[i - 1], i);
			gridControlEx1.make_zebla(false);
			gridControlEx1.ColWidths[1] = 50;
			gridControlEx1.ColWidths[2] = 140;
			gridControlEx1.CommandStack.Enabled = true;
			gridControlEx1.TableStyle.HorizontalAlignment = GridHorizontalAlignment.Center;
			// The calendar gets the same settings and resources, plus this control.
			year_calendar1.initialize_calendars(SingleA, rm, this);
		}

		private void gridControl1_CellClick(object sender, GridCellClickEventArgs e)
		{
			string title = gridControlEx1[e.RowIndex, 2].Text;
			// The calendar is made visible before the header check, so a header click also shows
			// it.
			year_calendar1.Visible = true;
			int index = e.RowIndex - 1;
			// Row 0 is the header and has no list entry.
			if (index < 0) return;
			// StartDisplayDate from the settings is handed to the calendar as its starting date.
			DateTime date = SingleA.get_date_objects().get_datetime("StartDisplayDate");
			year_calendar1.select_dates(list[index].dates, date, title, index);
		}

		public void set_form(Form2 f2_)
		{
			form2 = f2_;
		}

		public void select_days(List<DateTime> dtlist, int index)
		{
			list[index].dates = dtlist;
			// Any checkbox value other than the two true spellings counts as disabled.
			string enabletxt = gridControlEx1[index + 1, 1].CellValue.ToString();
			// The cell value may read "True" or "true", so both count as enabled.
			bool enable = enabletxt == "True" || enabletxt == "true";
			// The name is stored after passing through RemoveWhitespace, so it can differ from the
			// grid text.
			string title = gridControlEx1[index + 1, 2].Text.RemoveWhitespace();
			SingleA.get_date_objects().replace_date_object_by_index(SingleA, index, title, dtlist, enable);
		}

		private void row_add(object sender, EventArgs e)
		{
			// This is the 1-based row number of the new row. For example, with 3 rows the new row
			// is 4 and it uses list[3].
			int total_line = gridControlEx1.RowCount + 1;
			if (total_line >= 1)
			{
				gridControlEx1.Rows.InsertRange(total_line, 1);
				// A new row only gets an empty date object in list; the settings are not changed
				// until select_days writes it.
				list.Add(new date_object());
				draw_format(list[total_line - 1], total_line);
			}
			gridControlEx1.make_zebla(false);
		}

		private void clear(object sender, EventArgs e)
		{
			// A sorted set merges the current row with the selected ranges and drops duplicates,
			// so no row is removed twice.
			SortedSet<int> list = new SortedSet<int>();
			// A current row below 1, the header or no row, stops before anything is removed.
			int index = gridControlEx1.CurrentCell.RowIndex;
			if (index < 1)
				return;
			list.Add(index);
			foreach (GridRangeInfo gri in gridControlEx1.Model.SelectedRanges)
			{
				for (int i = gri.Top; i <= gri.Bottom; i++)
					list.Add(i);
			}
			// Rows are removed from the highest index down, so each removal leaves the lower
			// indices still to be removed in place.
			foreach (int index_ in list.Reverse())
				gridControlEx1.Rows.RemoveRange(index_, index_);
			gridControlEx1.make_zebla(false);
			// The settings receive the same 1-based grid row numbers after the grid rows are gone,
			// and set_list then rebuilds list from the settings.
			SingleA.get_date_objects().delete(SingleA, list);
			set_list();
		}

		public void set_datagridview_from_singleA(singleA SingleA_, ResourceManager rm_)
		{
			SingleA = SingleA_;
			rm = rm_;
			gridControlEx1.set_rm(rm);
			// The handlers are attached on every call of this method.
			gridControlEx1.rowaddHandler += row_add;
			gridControlEx1.clearHandler += clear;

			initialize_datagridview();
		}

		public void set_date_objects_fm_data_grid()
		{
			// For example, with 3 rows, list gets 3 fresh date objects and the calendar is called
			// for indices 0 to 2 with the names of rows 1 to 3.
			int len = gridControlEx1.RowCount;
			list.Clear();
			DateTime date = SingleA.get_date_objects().get_datetime("StartDisplayDate");
			for(int i = 0; i < len; i++)
			{
				string title = gridControlEx1[i + 1, 2].Text;
				list.Add(new date_object());
				year_calendar1.select_dates(list[i].dates, date, title, i);
			}
		}

		private void set_list()
		{
			list.Clear();
			foreach (date_object Do in SingleA.get_date_objects().members)
			{
				if (Do.predefined == false)
					list.Add(Do);
			}
		}

		private void rowsmoved(object sender, GridRangeMovedEventArgs e)
		{
			// From and Target are grid row numbers; Count is the number of rows moved.
			int from = e.From;
			int count = e.Count;
			int to = e.Target;
			// Grid rows start at 1, so both positions are shifted to 0-based.
			SingleA.get_date_objects().move(SingleA, to - 1, from - 1, count);
			// The list is rebuilt from the settings so that it follows the new order.
			set_list();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the layout: the grid sits in a fixed 246-wide left panel, and the calendar fills
		/// the right panel, hidden until a row is clicked. Grid events go to rowsmoved, the click
		/// handler and clear, which is also wired to DragLeave.
		/// </summary>
		private void InitializeComponent()
		{
			GridBaseStyle headerStyle = new GridBaseStyle();
			GridBaseStyle standardStyle = new GridBaseStyle();
			GridBaseStyle columnHeaderStyle = new GridBaseStyle();
			GridBaseStyle rowHeaderStyle = new GridBaseStyle();
			GridCellInfo tableCellInfo = new GridCellInfo();
			GridCellInfo cornerCellInfo = new GridCellInfo();
			splitContainer1 = new SplitContainer();
			gridControlEx1 = new GridControlEx();
			year_calendar1 = new year_calendar();
			((ISupportInitialize)splitContainer1).BeginInit();
			splitContainer1.Panel1.SuspendLayout();
			splitContainer1.Panel2.SuspendLayout();
			splitContainer1.SuspendLayout();
			((ISupportInitialize)gridControlEx1).BeginInit();
			SuspendLayout();

			splitContainer1.Dock = DockStyle.Fill;
			splitContainer1.FixedPanel = FixedPanel.Panel1;
			splitContainer1.Location = new Point(0, 0);
			splitContainer1.Name = "splitContainer1";
			splitContainer1.Panel1.Controls.Add(gridControlEx1);
			splitContainer1.Panel2.Controls.Add(year_calendar1);
			splitContainer1.Size = new Size(778, 500);
			splitContainer1.SplitterDistance = 246;
			splitContainer1.TabIndex = 0;

			gridControlEx1.ActivateCurrentCellBehavior = GridCellActivateAction.DblClickOnCell;
			gridControlEx1.AllowDragSelectedRows = true;
			headerStyle.Name = "Header";
			headerStyle.StyleInfo.Borders.Bottom = new GridBorder(GridBorderStyle.Solid);
			headerStyle.StyleInfo.Borders.Left = new GridBorder(GridBorderStyle.Solid);
			headerStyle.StyleInfo.Borders.Right = new GridBorder(GridBorderStyle.Solid);
			headerStyle.StyleInfo.Borders.Top = new GridBorder(GridBorderStyle.Solid);
			headerStyle.StyleInfo.CellType = "Header";
			headerStyle.StyleInfo.Font.Bold = true;
			headerStyle.StyleInfo.Interior = new Syncfusion.Drawing.BrushInfo(Syncfusion.Drawing.GradientStyle.Vertical, Color.FromArgb(203, 199, 184), Color.FromArgb(238, 234, 216));
			headerStyle.StyleInfo.VerticalAlignment = GridVerticalAlignment.Middle;
			standardStyle.Name = "Standard";
			standardStyle.StyleInfo.Font.Facename = "Tahoma";
			standardStyle.StyleInfo.Interior = new Syncfusion.Drawing.BrushInfo(SystemColors.Window);
			columnHeaderStyle.Name = "Column Header";
			columnHeaderStyle.StyleInfo.BaseStyle = "Header";
			columnHeaderStyle.StyleInfo.HorizontalAlignment = GridHorizontalAlignment.Center;
			rowHeaderStyle.Name = "Row Header";
			rowHeaderStyle.StyleInfo.BaseStyle = "Header";
			rowHeaderStyle.StyleInfo.HorizontalAlignment = GridHorizontalAlignment.Center;
			rowHeaderStyle.StyleInfo.Interior = new Syncfusion.Drawing.BrushInfo(Syncfusion.Drawing.GradientStyle.Horizontal, Color.FromArgb(203, 199, 184), Color.FromArgb(238, 234, 216));
			gridControlEx1.BaseStylesMap.AddRange(new GridBaseStyle[] { headerStyle, standardStyle, columnHeaderStyle, rowHeaderStyle });
			gridControlEx1.ColCount = 2;
			gridControlEx1.ColWidthEntries.AddRange(new GridColWidth[] { new GridColWidth(0, 35) });
			gridControlEx1.Dock = DockStyle.Fill;
			tableCellInfo.Col = -1;
			tableCellInfo.Row = -1;
			tableCellInfo.StyleInfo.HorizontalAlignment = GridHorizontalAlignment.Center;
			tableCellInfo.StyleInfo.VerticalAlignment = GridVerticalAlignment.Middle;
			cornerCellInfo.Col = 0;
			cornerCellInfo.Row = 0;
			cornerCellInfo.StyleInfo.HorizontalAlignment = GridHorizontalAlignment.Center;
			gridControlEx1.GridCells.AddRange(new GridCellInfo[] { tableCellInfo, cornerCellInfo });
			gridControlEx1.HorizontalThumbTrack = true;
			gridControlEx1.Location = new Point(0, 0);
			gridControlEx1.Name = "gridControlEx1";
			gridControlEx1.ResizeColsBehavior = GridResizeCellsBehavior.ResizeSingle | GridResizeCellsBehavior.InsideGrid | GridResizeCellsBehavior.OutlineHeaders | GridResizeCellsBehavior.OutlineBounds;
			gridControlEx1.RowHeightEntries.AddRange(new GridRowHeight[] { new GridRowHeight(0, 25) });
			gridControlEx1.SelectCellsMouseButtonsMask = MouseButtons.Left;
			gridControlEx1.SerializeCellsBehavior = GridSerializeCellsBehavior.SerializeAsRangeStylesIntoCode;
			gridControlEx1.Size = new Size(246, 500);
			gridControlEx1.SmartSizeBox = false;
			gridControlEx1.TabIndex = 0;
			gridControlEx1.Text = "gridControlEx1";
			gridControlEx1.UseRightToLeftCompatibleTextBox = true;
			gridControlEx1.VerticalThumbTrack = true;
			gridControlEx1.RowsMoved += new GridRangeMovedEventHandler(rowsmoved);
			gridControlEx1.CellClick += new GridCellClickEventHandler(gridControl1_CellClick);
			gridControlEx1.DragLeave += new EventHandler(clear);

			year_calendar1.Dock = DockStyle.Fill;
			year_calendar1.Location = new Point(0, 0);
			year_calendar1.Name = "year_calendar1";
			year_calendar1.Size = new Size(528, 500);
			year_calendar1.TabIndex = 0;
			year_calendar1.Visible = false;

			AutoScaleDimensions = new SizeF(6F, 12F);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(splitContainer1);
			Name = "UserControl7";
			Size = new Size(778, 500);
			splitContainer1.Panel1.ResumeLayout(false);
			splitContainer1.Panel2.ResumeLayout(false);
			((ISupportInitialize)splitContainer1).EndInit();
			splitContainer1.ResumeLayout(false);
			((ISupportInitialize)gridControlEx1).EndInit();
			ResumeLayout(false);
		}

	}
}
