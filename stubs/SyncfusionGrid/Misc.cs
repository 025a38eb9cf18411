// Stand-in for the Syncfusion grid: brushes, popup/scroller styles, popup menu and the grid's event types.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Syncfusion.Drawing
{
    public enum GradientStyle { None, Vertical, Horizontal, DiagonalRight }

    public class BrushInfo
    {
        internal readonly GradientStyle style;
        internal readonly Color c1, c2;
        public BrushInfo(Color c) { c1 = c2 = c; }
        public BrushInfo(GradientStyle s, Color a, Color b) { style = s; c1 = a; c2 = b; }
        // The colour a reader of BackColor sees: the end colour of a gradient.
        internal Color Color { get { return c2; } }

        internal void Fill(Graphics g, Rectangle r)
        {
            if (r.Width <= 0 || r.Height <= 0) return;
            if (style == GradientStyle.None || c1 == c2)
            {
                using (var b = new SolidBrush(c1)) g.FillRectangle(b, r);
                return;
            }
            float angle = style == GradientStyle.Vertical ? 90f : style == GradientStyle.Horizontal ? 0f : 45f;
            using (var b = new LinearGradientBrush(r, c1, c2, angle)) g.FillRectangle(b, r);
        }
    }
}

namespace Syncfusion.Windows.Forms
{
    public class PopupClosedEventArgs : EventArgs { }
    public delegate void PopupClosedEventHandler(object sender, PopupClosedEventArgs e);

    public class ScrollBarVisualStyle
    {
        public Color ArrowButtonPressedForeColor { get; set; }
    }

    public class ScrollerVisualStyle
    {
        public ScrollBarVisualStyle HorizontalScrollBarStyle { get; } = new ScrollBarVisualStyle();
        public ScrollBarVisualStyle VerticalScrollBarStyle { get; } = new ScrollBarVisualStyle();
    }
}

namespace Syncfusion.Windows.Forms.Tools.XPMenus
{
    /// <summary>
    /// This PopupMenu only joins its container and has no items and no popup of its own, unlike
    /// Syncfusion's PopupMenu, which holds a ParentBarItem and can show the menu.
    /// </summary>
    public class PopupMenu : Component
    {
        public PopupMenu(IContainer container) { if (container != null) container.Add(this); }
    }
}

namespace Syncfusion.Windows.Forms.Grid
{
    public class GridCellClickEventArgs : EventArgs
    {
        public GridCellClickEventArgs(int row, int col, MouseEventArgs m) { RowIndex = row; ColIndex = col; MouseEventArgs = m; }
        public int RowIndex { get; }
        public int ColIndex { get; }
        public MouseEventArgs MouseEventArgs { get; }
    }
    public delegate void GridCellClickEventHandler(object sender, GridCellClickEventArgs e);

    public class GridDrawCellEventArgs : EventArgs
    {
        public GridDrawCellEventArgs(Graphics g, Rectangle bounds, int row, int col) { Graphics = g; Bounds = bounds; RowIndex = row; ColIndex = col; }
        public Graphics Graphics { get; }
        public Rectangle Bounds { get; }
        public int RowIndex { get; }
        public int ColIndex { get; }
    }
    public delegate void GridDrawCellEventHandler(object sender, GridDrawCellEventArgs e);

    public class GridCurrentCellShowingDropDownEventArgs : CancelEventArgs { }
    public delegate void GridCurrentCellShowingDropDownEventHandler(object sender, GridCurrentCellShowingDropDownEventArgs e);

    public class GridCutPasteEventArgs : EventArgs
    {
        public bool Handled { get; set; }
        public bool Result { get; set; }
    }

    public class GridRangeMovedEventArgs : EventArgs
    {
        public GridRangeMovedEventArgs(int from, int count, int target) { From = from; Count = count; Target = target; }
        public int From { get; }
        public int Count { get; }
        public int Target { get; }
    }
    public delegate void GridRangeMovedEventHandler(object sender, GridRangeMovedEventArgs e);

    public class GridResizingColumnsEventArgs : EventArgs { public bool Cancel { get; set; } }
    public delegate void GridResizingColumnsEventHandler(object sender, GridResizingColumnsEventArgs e);
    public class GridResizingRowsEventArgs : EventArgs { public bool Cancel { get; set; } }
    public delegate void GridResizingRowsEventHandler(object sender, GridResizingRowsEventArgs e);

    public class GridRowColIndexChangedEventArgs : EventArgs { }
    public delegate void GridRowColIndexChangedEventHandler(object sender, GridRowColIndexChangedEventArgs e);

    public class GridRowColSizeChangedEventArgs : EventArgs
    {
        public GridRowColSizeChangedEventArgs(int from, int to) { From = from; To = to; }
        public int From { get; }
        public int To { get; }
    }
    public delegate void GridRowColSizeChangedEventHandler(object sender, GridRowColSizeChangedEventArgs e);
    public class GridRowColSizeChangingEventArgs : CancelEventArgs { }
    public delegate void GridRowColSizeChangingEventHandler(object sender, GridRowColSizeChangingEventArgs e);

    public enum GridCellActivateAction { None, SetCurrent, ClickOnCell, DblClickOnCell, PositionCaret }
    public enum GridDirectionType { None, Left, Right, Up, Down }
    public enum GridSerializeCellsBehavior { SerializeIntoCode, SerializeAsRangeStylesIntoCode, SerializeContent }
    [Flags]
    public enum GridResizeCellsBehavior
    {
        None = 0, ResizeSingle = 1, ResizeAll = 2, InsideGrid = 4, OnlyHeaders = 8, IgnoreHeaders = 16,
        OutlineHeaders = 32, OutlineBounds = 64, AllowDragOutside = 128, RepaintMovingBorder = 256,
        RepaintFloatingBorder = 512, BoundToCellBorderRange = 1024
    }
    public class GridThemedScrollerVisualStyle : Syncfusion.Windows.Forms.ScrollerVisualStyle { }

    // Undo is never invoked by the program: the stack only keeps its flags and (empty) stacks.
    public class GridCommandStack
    {
        public bool Enabled { get; set; }
        public System.Collections.Stack UndoStack { get; } = new System.Collections.Stack();
        public System.Collections.Stack RedoStack { get; } = new System.Collections.Stack();
    }
}
