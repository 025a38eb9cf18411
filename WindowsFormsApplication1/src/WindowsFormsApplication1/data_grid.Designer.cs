using System;
using WindowsFormsApplication1;
namespace WindowsFormsApplication1
{
	/// <summary>
	/// Summary description for data_grid.
	/// </summary>
	partial class data_grid
	{
		private Syncfusion.Windows.Forms.Grid.GridControl gridControl1;
		private System.ComponentModel.IContainer components = null;
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.gridControl1 = new Syncfusion.Windows.Forms.Grid.GridControl();
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
			this.SuspendLayout();
			// 
			// gridControl1
			// 
			this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridControl1.Location = new System.Drawing.Point(0, 0);
			this.gridControl1.Name = "gridControl1";
			this.gridControl1.RowHeightEntries.AddRange(new Syncfusion.Windows.Forms.Grid.GridRowHeight[] {
																											   new Syncfusion.Windows.Forms.Grid.GridRowHeight(0, 25)});
			this.gridControl1.SelectCellsMouseButtonsMask = System.Windows.Forms.MouseButtons.Left;
			this.gridControl1.SerializeCellsBehavior = global::Syncfusion.Windows.Forms.Grid.GridSerializeCellsBehavior.SerializeAsRangeStylesIntoCode;
			this.gridControl1.Size = new System.Drawing.Size(763, 538);
			this.gridControl1.SmartSizeBox = false;
			this.gridControl1.TabIndex = 0;
			this.gridControl1.Text = "gridControl1";
			((Syncfusion.Windows.Forms.ScrollerVisualStyle)(this.gridControl1.ThemeStyle)).HorizontalScrollBarStyle.ArrowButtonPressedForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			((Syncfusion.Windows.Forms.ScrollerVisualStyle)(this.gridControl1.ThemeStyle)).VerticalScrollBarStyle.ArrowButtonPressedForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			this.gridControl1.UseRightToLeftCompatibleTextBox = true;
			this.gridControl1.ResizingColumns += new Syncfusion.Windows.Forms.Grid.GridResizingColumnsEventHandler(this.gridControl1_ResizingColumns);
			this.gridControl1.ResizingRows += new Syncfusion.Windows.Forms.Grid.GridResizingRowsEventHandler(this.gridControl1_ResizingRows);
			this.gridControl1.CellDrawn += new Syncfusion.Windows.Forms.Grid.GridDrawCellEventHandler(this.gridControl1_CellDrawn);
			this.gridControl1.CurrentCellStartEditing += new System.ComponentModel.CancelEventHandler(this.gridControl1_CurrentCellStartEditing);
			this.gridControl1.CurrentCellShowedDropDown += new System.EventHandler(this.gridControl1_CurrentCellShowedDropDown);
			this.gridControl1.CurrentCellCloseDropDown += new Syncfusion.Windows.Forms.PopupClosedEventHandler(this.gridControl1_CurrentCellCloseDropDown);
			this.gridControl1.CurrentCellShowingDropDown += new Syncfusion.Windows.Forms.Grid.GridCurrentCellShowingDropDownEventHandler(this.gridControl1_CurrentCellShowingDropDown);
			this.gridControl1.CurrentCellControlDoubleClick += new System.Windows.Forms.ControlEventHandler(this.gridControl1_CurrentCellControlDoubleClick);
			this.gridControl1.CurrentCellKeyDown += new System.Windows.Forms.KeyEventHandler(this.gridControl1_CurrentCellKeyDown);
			this.gridControl1.LeftColChanged += new Syncfusion.Windows.Forms.Grid.GridRowColIndexChangedEventHandler(this.LeftColChanged);
			this.gridControl1.VerticalScroll += new System.Windows.Forms.ScrollEventHandler(this.gridControl1_VerticalScroll);
			this.gridControl1.HorizontalScroll += new System.Windows.Forms.ScrollEventHandler(this.gridControl1_HorizontalScroll);
			this.gridControl1.DoubleClick += new System.EventHandler(this.gridControl1_DoubleClick);
			this.gridControl1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.gridControl1_MouseClick);
			// 
			// data_grid
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.gridControl1);
			this.Name = "data_grid";
			this.Size = new System.Drawing.Size(763, 538);
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
