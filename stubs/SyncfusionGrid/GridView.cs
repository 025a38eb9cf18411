// Stand-in for the Syncfusion grid: layout, painting, scroll bars, mouse and keyboard of GridControl.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Grid
{
    public partial class GridControl
    {
        internal struct Span { public int index, pos, size; }

        int ViewWidth { get { return ClientSize.Width - (vbar.Visible ? vbar.Width : 0); } }
        int ViewHeight { get { return ClientSize.Height - (hbar.Visible ? hbar.Height : 0); } }

        // The visible rows (columns): the frozen ones, then from TopRowIndex (LeftColIndex) on.
        internal List<Span> Visible(bool rows, int limit, bool all = false)
        {
            var L = rows ? row_lines : col_lines;
            int count = rows ? row_count : col_count, frozen = rows ? FrozenRows : FrozenCols;
            var list = new List<Span>();
            int pos = 0;
            for (int i = 0; i <= count && pos < limit; i++)
            {
                if (i == frozen + 1 && !all) i = Math.Max(i, rows ? TopRowIndex : LeftColIndex);
                if (i > count) break;
                if (L.IsHidden(i)) continue;
                int size = SizeOf(rows, i);
                list.Add(new Span { index = i, pos = pos, size = size });
                pos += size;
            }
            return list;
        }

        GridRangeInfo CoveredAt(int r, int c)
        {
            foreach (var g in CoveredRanges.items)
                if (g.Contains(r, c) && g.Bottom <= row_count && g.Right <= col_count) return g;
            return null;
        }

        // Bounds of a cell (the whole covered range it lies in); Empty when not visible.
        internal Rectangle CellBounds(int r, int c, List<Span> rs, List<Span> cs)
        {
            var g = CoveredAt(r, c) ?? GridRangeInfo.Cell(r, c);
            Rectangle u = Rectangle.Empty;
            foreach (var y in rs)
            {
                if (y.index < g.Top || y.index > g.Bottom) continue;
                foreach (var x in cs)
                {
                    if (x.index < g.Left || x.index > g.Right) continue;
                    var rc = new Rectangle(x.pos, y.pos, x.size, y.size);
                    u = u.IsEmpty ? rc : Rectangle.Union(u, rc);
                }
            }
            return u;
        }

        bool HitTest(Point p, out int r, out int c)
        {
            r = c = -1;
            foreach (var y in Visible(true, ViewHeight)) if (p.Y >= y.pos && p.Y < y.pos + y.size) r = y.index;
            foreach (var x in Visible(false, ViewWidth)) if (p.X >= x.pos && p.X < x.pos + x.size) c = x.index;
            if (r < 0 || c < 0) return false;
            var g = CoveredAt(r, c);
            if (g != null) { r = g.Top; c = g.Left; }
            return true;
        }

        // ---- painting ----
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var rs = Visible(true, ViewHeight);
            var cs = Visible(false, ViewWidth);
            e.Graphics.SetClip(new Rectangle(0, 0, ViewWidth, ViewHeight));
            PaintCells(e.Graphics, rs, cs, true);
            e.Graphics.ResetClip();
            if (drag == Drag.RowMove && drop_row >= 0)
                foreach (var y in rs)
                    if (y.index == drop_row) e.Graphics.DrawLine(Pens.Red, 0, y.pos, ViewWidth, y.pos);
        }

        internal void PaintCells(Graphics g, List<Span> rs, List<Span> cs, bool screen)
        {
            foreach (var y in rs)
                foreach (var x in cs)
                {
                    var cov = CoveredAt(y.index, x.index);
                    Rectangle b;
                    if (cov != null)
                    {
                        b = CellBounds(y.index, x.index, rs, cs);
                        if (b.X != x.pos || b.Y != y.pos) continue;
                    }
                    else b = new Rectangle(x.pos, y.pos, x.size, y.size);
                    PaintCell(g, y.index, x.index, b, screen);
                }
        }

        Font FontOf(GridStyleInfo s)
        {
            var f = s.ResolveFont(Font);
            if (f == null) return Font;
            string k = f.Name + "|" + f.SizeInPoints + "|" + f.Bold;
            Font old;
            if (fonts.TryGetValue(k, out old)) { f.Dispose(); return old; }
            fonts[k] = f;
            return f;
        }

        internal static Color ParseColor(string t)
        {
            t = (t ?? "").Replace(" ", "");
            var parts = t.Split(',');
            int r, g, b;
            if (parts.Length == 3 && int.TryParse(parts[0], out r) && int.TryParse(parts[1], out g) && int.TryParse(parts[2], out b))
                return Color.FromArgb(r & 255, g & 255, b & 255);
            return t.StartsWith("#") ? ColorTranslator.FromHtml(t) : Color.FromName(t);
        }

        static Rectangle Place(Rectangle b, Size s, GridStyleInfo st)
        {
            int x = st.HorizontalAlignment == GridHorizontalAlignment.Left ? b.X + 2 :
                    st.HorizontalAlignment == GridHorizontalAlignment.Right ? b.Right - s.Width - 2 : b.X + (b.Width - s.Width) / 2;
            int y = st.VerticalAlignment == GridVerticalAlignment.Top ? b.Y + 2 :
                    st.VerticalAlignment == GridVerticalAlignment.Bottom ? b.Bottom - s.Height - 2 : b.Y + (b.Height - s.Height) / 2;
            return new Rectangle(new Point(x, y), s);
        }

        internal Rectangle CheckBoxRect(Rectangle b, GridStyleInfo st) { return Place(b, new Size(13, 13), st); }

        void PaintCell(Graphics g, int r, int c, Rectangle b, bool screen)
        {
            var st = StyleAt(r, c);
            string type = st.CellType;
            bool header = type == GridCellTypeName.Header;
            var interior = st.Interior;
            if (interior != null) interior.Fill(g, b);
            else g.FillRectangle(SystemBrushes.Window, b);
            if (screen && !header && IsSelected(r, c) && !(r == current.row && c == current.col))
                using (var br = new SolidBrush(Color.FromArgb(90, SystemColors.Highlight))) g.FillRectangle(br, b);

            var text_rect = Rectangle.Inflate(b, -2, -1);
            string text = st.Text;
            if (type == GridCellTypeName.CheckBox)
            {
                var o = st.CheckBoxOptions;
                var state = string.Equals(text, o.checked_value, StringComparison.OrdinalIgnoreCase) ? ButtonState.Checked : ButtonState.Normal;
                ControlPaint.DrawCheckBox(g, CheckBoxRect(b, st), state | (o.flat ? ButtonState.Flat : 0));
                text = null;
            }
            else if (type == GridCellTypeName.ColorEdit)
            {
                var sw = new Rectangle(b.X + 3, b.Y + (b.Height - 10) / 2, 12, 10);
                using (var br = new SolidBrush(ParseColor(text))) g.FillRectangle(br, sw);
                g.DrawRectangle(Pens.Black, sw);
                text_rect = new Rectangle(sw.Right + 3, b.Y, Math.Max(0, b.Right - sw.Right - 5), b.Height);
            }
            else if (type == GridCellTypeName.ComboBox && screen && r == current.row && c == current.col && b.Width > 20)
            {
                var ar = new Rectangle(b.Right - 14, b.Y + 1, 13, b.Height - 2);
                ControlPaint.DrawComboButton(g, ar, ButtonState.Flat);
                text_rect.Width -= 14;
            }
            var il = st.ImageList;
            int ix = st.ImageIndex;
            if (il != null && ix >= 0 && ix < il.Images.Count)
            {
                var img = il.Images[ix];
                g.DrawImage(img, Place(b, new Size(Math.Min(img.Width, b.Width), Math.Min(img.Height, b.Height)), st));
                if (type == GridCellTypeName.Image) text = null;
            }
            if (!string.IsNullOrEmpty(text) && text_rect.Width > 0)
            {
                var flags = TextFormatFlags.NoPrefix | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine;
                flags |= st.HorizontalAlignment == GridHorizontalAlignment.Center ? TextFormatFlags.HorizontalCenter :
                         st.HorizontalAlignment == GridHorizontalAlignment.Right ? TextFormatFlags.Right : TextFormatFlags.Left;
                flags |= st.VerticalAlignment == GridVerticalAlignment.Middle ? TextFormatFlags.VerticalCenter :
                         st.VerticalAlignment == GridVerticalAlignment.Bottom ? TextFormatFlags.Bottom : TextFormatFlags.Top;
                TextRenderer.DrawText(g, text, FontOf(st), text_rect, ForeColorOf(st), flags);
            }
            using (var pen = new Pen(header ? SystemColors.ControlDark : Color.FromArgb(212, 212, 212)))
            {
                g.DrawLine(pen, b.Right - 1, b.Y, b.Right - 1, b.Bottom - 1);
                g.DrawLine(pen, b.X, b.Bottom - 1, b.Right - 1, b.Bottom - 1);
            }
            if (screen && r == current.row && c == current.col && !header)
                g.DrawRectangle(SystemPens.WindowFrame, b.X, b.Y, b.Width - 2, b.Height - 2);
            if (screen) CellDrawn?.Invoke(this, new GridDrawCellEventArgs(g, b, r, c));
        }

        /// <summary>
        /// In this stub the style is ignored, so every cell's text is drawn in the grid's
        /// ForeColor; in Syncfusion, a cell's TextColor style sets the colour of its text.
        /// </summary>
        Color ForeColorOf(GridStyleInfo st) { return ForeColor; }

        bool IsSelected(int r, int c)
        {
            foreach (var g in Model.SelectedRanges.items)
                if (r >= g.Top && r <= g.Bottom && (g.Left == 0 && g.Right == 0 ? true : c >= g.Left && c <= g.Right)) return true;
            return false;
        }

        // ---- scroll bars ----
        protected override void OnResize(EventArgs e) { base.OnResize(e); UpdateScrollBars(); }

        int TotalSize(bool rows)
        {
            int count = rows ? row_count : col_count, t = 0;
            for (int i = 0; i <= count; i++) if (!(rows ? row_lines : col_lines).IsHidden(i)) t += SizeOf(rows, i);
            return t;
        }

        void UpdateScrollBars()
        {
            int w = ClientSize.Width, h = ClientSize.Height;
            if (w <= 0 || h <= 0) return;
            int tw = TotalSize(false), th = TotalSize(true);
            bool vv = th > h, hv = tw > w - (vv ? vbar.Width : 0);
            if (hv && !vv) vv = th > h - hbar.Height;
            if (top_row < FrozenRows + 1) top_row = FrozenRows + 1;
            if (left_col < FrozenCols + 1) left_col = FrozenCols + 1;
            if (!vv) top_row = FrozenRows + 1;
            if (!hv) left_col = FrozenCols + 1;
            Setup(vbar, vv, FrozenRows + 1, row_count, TopRowIndex, Visible(true, h).Count - FrozenRows - 1);
            Setup(hbar, hv, FrozenCols + 1, col_count, LeftColIndex, Visible(false, w).Count - FrozenCols - 1);
            vbar.SetBounds(w - vbar.Width, 0, vbar.Width, h - (hv ? hbar.Height : 0));
            hbar.SetBounds(0, h - hbar.Height, w - (vv ? vbar.Width : 0), hbar.Height);
        }

        static void Setup(ScrollBar sb, bool visible, int min, int max, int value, int page)
        {
            sb.Visible = visible;
            if (!visible) return;
            page = Math.Max(1, page);
            sb.Minimum = min;
            sb.Maximum = Math.Max(min, max);
            sb.LargeChange = page;
            sb.SmallChange = 1;
            sb.Value = Math.Max(sb.Minimum, Math.Min(value, sb.Maximum));
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (!vbar.Visible) return;
            int old = TopRowIndex;
            TopRowIndex = old - Math.Sign(e.Delta) * 3;
            if (TopRowIndex != old)
                VerticalScroll?.Invoke(this, new ScrollEventArgs(e.Delta > 0 ? ScrollEventType.SmallDecrement : ScrollEventType.SmallIncrement, old, TopRowIndex, ScrollOrientation.VerticalScroll));
        }

        void ScrollIntoView(int r, int c)
        {
            if (r > FrozenRows && r <= row_count)
            {
                if (r < TopRowIndex) TopRowIndex = r;
                else
                    for (int guard = 0; guard < row_count && !FullyVisible(true, r); guard++) { int t = TopRowIndex; TopRowIndex = t + 1; if (TopRowIndex == t) break; }
            }
            if (c > FrozenCols && c <= col_count)
            {
                if (c < LeftColIndex) LeftColIndex = c;
                else
                    for (int guard = 0; guard < col_count && !FullyVisible(false, c); guard++) { int t = LeftColIndex; LeftColIndex = t + 1; if (LeftColIndex == t) break; }
            }
        }

        bool FullyVisible(bool rows, int i)
        {
            int limit = rows ? ViewHeight : ViewWidth;
            foreach (var s in Visible(rows, limit)) if (s.index == i) return s.pos + s.size <= limit || s.pos == 0;
            return false;
        }

        // ---- current cell ----
        internal void MoveTo(int r, int c)
        {
            if (editing) EndEdit(true);
            current.row = r; current.col = c;
            ScrollIntoView(r, c);
            Invalidate();
        }

        internal void MoveBy(int dr, int dc)
        {
            int r = current.row, c = current.col;
            if (r < 0 || c < 0) return;
            var L = dr != 0 ? row_lines : col_lines;
            int i = dr != 0 ? r : c, step = dr != 0 ? dr : dc, min = (dr != 0 ? row_lines.header_count : col_lines.header_count) + 1;
            int max = dr != 0 ? row_count : col_count;
            do i += step; while (i >= min && i <= max && L.IsHidden(i));
            if (i < min || i > max) return;
            if (dr != 0) MoveTo(i, c); else MoveTo(r, i);
        }

        protected override bool IsInputKey(Keys k)
        {
            switch (k & Keys.KeyCode)
            {
                case Keys.Left: case Keys.Right: case Keys.Up: case Keys.Down: case Keys.Enter: return true;
            }
            return base.IsInputKey(k);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            suppress_press = false;
            if (e.Handled) return;
            CurrentCellKeyDown?.Invoke(this, e);
            suppress_press = e.SuppressKeyPress;
            if (e.Handled || e.SuppressKeyPress) return;
            switch (e.KeyCode)
            {
                case Keys.Left: MoveBy(0, -1); break;
                case Keys.Right: MoveBy(0, 1); break;
                case Keys.Up: MoveBy(-1, 0); break;
                case Keys.Down: MoveBy(1, 0); break;
                case Keys.Enter: MoveEnter(); break;
                case Keys.F2: BeginEdit(); break;
                case Keys.Space:
                    if (StyleAt(current.row, current.col).CellType == GridCellTypeName.CheckBox) { ToggleCheck(current.row, current.col, null); e.SuppressKeyPress = true; }
                    break;
                default: return;
            }
            e.Handled = true;
        }

        void MoveEnter()
        {
            switch (EnterKeyBehavior)
            {
                case GridDirectionType.Down: MoveBy(1, 0); break;
                case GridDirectionType.Up: MoveBy(-1, 0); break;
                case GridDirectionType.Left: MoveBy(0, -1); break;
                case GridDirectionType.Right: MoveBy(0, 1); break;
            }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (suppress_press) { suppress_press = false; e.Handled = true; return; }
            if (e.Handled || editing || char.IsControl(e.KeyChar)) return;
            string type = StyleAt(current.row, current.col).CellType;
            if (type != GridCellTypeName.TextBox) return;
            if (BeginEdit() && text_editor.Visible)
            {
                text_editor.Text = e.KeyChar.ToString();
                text_editor.SelectionStart = 1;
                e.Handled = true;
            }
        }

        // ---- mouse ----
        enum Drag { None, Select, SelectRows, ColResize, RowResize, RowMove }
        Drag drag;
        int down_row = -1, down_col = -1, anchor_row, anchor_col, resize_index, resize_start, resize_size, drop_row = -1, move_from, move_count;
        int tip_row = -1, tip_col = -1;
        bool suppress_press;

        bool ResizeAllowed { get { return ResizeColsBehavior != GridResizeCellsBehavior.None; } }

        // The column (row) whose right (bottom) edge is under p in the header area, or -1.
        int EdgeAt(bool rows, Point p)
        {
            var other = Visible(!rows, rows ? ViewWidth : ViewHeight);
            int header = rows ? col_lines.header_count : row_lines.header_count;
            int o = rows ? p.X : p.Y;
            bool in_header = false;
            foreach (var s in other) if (s.index <= header && o >= s.pos && o < s.pos + s.size) in_header = true;
            if (!in_header) return -1;
            int v = rows ? p.Y : p.X;
            foreach (var s in Visible(rows, rows ? ViewHeight : ViewWidth))
                if (Math.Abs(s.pos + s.size - v) <= 3) return s.index;
            return -1;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (!Focused) Focus();
            drag = Drag.None;
            int r, c;
            down_row = down_col = -1;
            if (e.Button != MouseButtons.Left) return;
            if (editing) EndEdit(true);
            if (ResizeAllowed)
            {
                int edge = EdgeAt(false, e.Location);
                if (edge >= 0)
                {
                    var a = new GridResizingColumnsEventArgs();
                    ResizingColumns?.Invoke(this, a);
                    if (!a.Cancel) { drag = Drag.ColResize; resize_index = edge; resize_start = e.X; resize_size = SizeOf(false, edge); }
                    return;
                }
                edge = EdgeAt(true, e.Location);
                if (edge >= 0)
                {
                    var a = new GridResizingRowsEventArgs();
                    ResizingRows?.Invoke(this, a);
                    if (!a.Cancel) { drag = Drag.RowResize; resize_index = edge; resize_start = e.Y; resize_size = SizeOf(true, edge); }
                    return;
                }
            }
            if (!HitTest(e.Location, out r, out c)) return;
            down_row = r; down_col = c;
            var st = StyleAt(r, c);
            bool header = st.CellType == GridCellTypeName.Header;
            if (header && c <= col_lines.header_count && r > row_lines.header_count)
            {
                // Row header: whole rows (Left = Right = 0), or a drag of the selected rows.
                if (AllowDragSelectedRows && RowSelected(r))
                {
                    var g = Model.SelectedRanges.items[Model.SelectedRanges.items.Count - 1];
                    drag = Drag.RowMove; move_from = g.Top; move_count = g.Bottom - g.Top + 1; drop_row = -1;
                    return;
                }
                if ((ModifierKeys & Keys.Shift) == 0 || current.col != 0) anchor_row = r;
                current.row = r; current.col = 0;
                SelectRows(anchor_row, r);
                drag = Drag.SelectRows;
                return;
            }
            if (header) { Model.SelectedRanges.items.Clear(); Invalidate(); return; }
            bool shift = (ModifierKeys & Keys.Shift) != 0 && current.row > row_lines.header_count && current.col > col_lines.header_count;
            if (!shift) { anchor_row = r; anchor_col = c; Model.SelectedRanges.items.Clear(); }
            MoveTo(r, c);
            if (shift) SelectCells(r, c);
            drag = Drag.Select;
            if (st.CellType == GridCellTypeName.CheckBox && CheckBoxRect(CellBounds(r, c, Visible(true, ViewHeight), Visible(false, ViewWidth)), st).Contains(e.Location))
                ToggleCheck(r, c, e);
        }

        bool RowSelected(int r)
        {
            foreach (var g in Model.SelectedRanges.items)
                if (g.Left == 0 && g.Right == 0 && r >= g.Top && r <= g.Bottom) return true;
            return false;
        }

        void SelectRows(int a, int b)
        {
            Model.SelectedRanges.items.Clear();
            Model.SelectedRanges.Add(GridRangeInfo.Cells(Math.Min(a, b), 0, Math.Max(a, b), 0));
        }

        void SelectCells(int r, int c)
        {
            Model.SelectedRanges.items.Clear();
            if (r != anchor_row || c != anchor_col) Model.SelectedRanges.Add(GridRangeInfo.Cells(anchor_row, anchor_col, r, c));
            else Invalidate();
        }

        void ToggleCheck(int r, int c, MouseEventArgs e)
        {
            var st = this[r, c];
            var o = st.CheckBoxOptions;
            CheckBoxClick?.Invoke(this, new GridCellClickEventArgs(r, c, e));
            bool on = string.Equals(st.Text, o.checked_value, StringComparison.OrdinalIgnoreCase);
            st.CellValue = on ? o.unchecked_value : o.checked_value;
            CurrentCellChanged?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            int r, c;
            switch (drag)
            {
                case Drag.ColResize:
                    col_lines.SetSize(resize_index, Math.Max(0, resize_size + e.X - resize_start)); LayoutChanged(); return;
                case Drag.RowResize:
                    row_lines.SetSize(resize_index, Math.Max(0, resize_size + e.Y - resize_start)); LayoutChanged(); return;
                case Drag.Select:
                    if (HitTest(e.Location, out r, out c) && r > row_lines.header_count && c > col_lines.header_count) SelectCells(r, c);
                    return;
                case Drag.SelectRows:
                    if (HitTest(e.Location, out r, out c) && r > row_lines.header_count) SelectRows(anchor_row, r);
                    return;
                case Drag.RowMove:
                    if (HitTest(e.Location, out r, out c) && r > row_lines.header_count && r != drop_row) { drop_row = r; Invalidate(); }
                    return;
            }
            Cursor = ResizeAllowed && EdgeAt(false, e.Location) >= 0 ? Cursors.VSplit : ResizeAllowed && EdgeAt(true, e.Location) >= 0 ? Cursors.HSplit : Cursors.Default;
            if (HitTest(e.Location, out r, out c) && (r != tip_row || c != tip_col))
            {
                tip_row = r; tip_col = c;
                tip.SetToolTip(this, StyleAt(r, c).CellTipText);
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            var d = drag;
            drag = Drag.None;
            // When a row resize ends, this stub raises no event; Syncfusion raises
            // RowHeightsChanging and RowHeightsChanged, as it does ColWidthsChanging and
            // ColWidthsChanged for columns.
            if (d == Drag.ColResize)
            {
                var a = new GridRowColSizeChangingEventArgs();
                ColWidthsChanging?.Invoke(this, a);
                if (a.Cancel) col_lines.SetSize(resize_index, resize_size);
                else ColWidthsChanged?.Invoke(this, new GridRowColSizeChangedEventArgs(resize_index, resize_index));
                LayoutChanged();
            }
            else if (d == Drag.RowMove && drop_row >= 0)
            {
                int target = drop_row > move_from ? drop_row - move_count + 1 : drop_row;
                target = Math.Max(row_lines.header_count + 1, Math.Min(target, row_count - move_count + 1));
                drop_row = -1;
                if (target != move_from)
                {
                    MoveRows(move_from, move_count, target);
                    SelectRows(target, target + move_count - 1);
                    current.row = target;
                    RowsMoved?.Invoke(this, new GridRangeMovedEventArgs(move_from, move_count, target));
                }
                Invalidate();
            }
            base.OnMouseUp(e);
            int r, c;
            if (d != Drag.ColResize && d != Drag.RowResize && HitTest(e.Location, out r, out c) && r == down_row && c == down_col)
                CellClick?.Invoke(this, new GridCellClickEventArgs(r, c, e));
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            int r, c;
            var p = PointToClient(MousePosition);
            if (ActivateCurrentCellBehavior == GridCellActivateAction.DblClickOnCell && HitTest(p, out r, out c) && r == current.row && c == current.col)
                BeginEdit();
        }
    }
}
