// Stand-in for the Syncfusion grid: cell editing (text box, drop-down list, colour list) and printing.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using Syncfusion.Windows.Forms;

namespace Syncfusion.Windows.Forms.Grid
{
    public partial class GridControl
    {
        TextBox text_editor;
        ToolStripDropDown drop_down;
        ListBox drop_list;
        bool drop_is_color, drop_picked;
        /// <summary>
        /// The colour drop-down in this stub offers only these fixed colour names, plus the cell's
        /// own value when it is not among them; Syncfusion's ColorEdit cell instead opens a colour
        /// picker with tabbed palettes.
        /// </summary>
        static readonly string[] color_names =
        {
            "White", "Silver", "Gray", "Black", "Red", "Maroon", "Orange", "Yellow", "Olive", "Lime", "Green",
            "Aqua", "Teal", "Blue", "Navy", "Fuchsia", "Purple", "Pink", "Brown", "LightYellow", "LightGreen", "LightBlue"
        };

        void InitEditors()
        {
            text_editor = new TextBox { Visible = false, BorderStyle = BorderStyle.None, ContextMenu = new ContextMenu() };
            text_editor.KeyDown += (s, e) =>
            {
                CurrentCellKeyDown?.Invoke(this, e);
                if (e.Handled || e.SuppressKeyPress) return;
                if (e.KeyCode == Keys.Enter) { EndEdit(true); MoveEnter(); e.SuppressKeyPress = true; }
                else if (e.KeyCode == Keys.Escape) { EndEdit(false); e.SuppressKeyPress = true; }
                else if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down) { EndEdit(true); MoveBy(e.KeyCode == Keys.Up ? -1 : 1, 0); e.SuppressKeyPress = true; }
            };
            text_editor.LostFocus += (s, e) => { if (editing && text_editor.Visible) EndEdit(true, false); };
            text_editor.GotFocus += (s, e) => CurrentCellControlGotFocus?.Invoke(this, new ControlEventArgs(text_editor));
            text_editor.DoubleClick += (s, e) => CurrentCellControlDoubleClick?.Invoke(this, new ControlEventArgs(text_editor));
            // A right click in the editor reaches the grid's own MouseClick (context menus).
            text_editor.MouseUp += (s, e) =>
            {
                if (e.Button != MouseButtons.Right) return;
                var p = PointToClient(text_editor.PointToScreen(e.Location));
                EndEdit(true);
                OnMouseClick(new MouseEventArgs(e.Button, 1, p.X, p.Y, 0));
            };
            Controls.Add(text_editor);

            drop_list = new ListBox { IntegralHeight = false, BorderStyle = BorderStyle.None, DrawMode = DrawMode.OwnerDrawFixed };
            drop_list.DrawItem += DrawListItem;
            drop_list.MouseClick += (s, e) => { if (drop_list.IndexFromPoint(e.Location) >= 0) Pick(); };
            drop_list.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter) Pick();
                else if (e.KeyCode == Keys.Escape) drop_down.Close();
            };
            drop_down = new ToolStripDropDown { Padding = Padding.Empty, AutoClose = true };
            drop_down.Items.Add(new ToolStripControlHost(drop_list) { Margin = Padding.Empty, Padding = Padding.Empty, AutoSize = false });
            drop_down.Closed += (s, e) => DropDownClosed();
        }

        void DrawListItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index < 0) return;
            string t = drop_list.Items[e.Index].ToString();
            var r = e.Bounds;
            if (drop_is_color)
            {
                var sw = new Rectangle(r.X + 2, r.Y + 2, 16, r.Height - 4);
                using (var b = new SolidBrush(ParseColor(t))) e.Graphics.FillRectangle(b, sw);
                e.Graphics.DrawRectangle(Pens.Black, sw);
                r = new Rectangle(sw.Right + 4, r.Y, r.Width - sw.Right - 4, r.Height);
            }
            TextRenderer.DrawText(e.Graphics, t, e.Font, r, e.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix);
        }

        // Starts editing the current cell: StartEditing, then the editor of its cell type.
        internal bool BeginEdit()
        {
            int r = current.row, c = current.col;
            if (editing) return true;
            if (r < 0 || c < 0 || r > row_count || c > col_count) return false;
            var st = this[r, c];
            string type = st.CellType;
            if (type == GridCellTypeName.Header) return false;
            var a = new CancelEventArgs();
            CurrentCellStartEditing?.Invoke(this, a);
            if (a.Cancel) return false;
            var b = CellBounds(r, c, Visible(true, ViewHeight), Visible(false, ViewWidth));
            if (b.IsEmpty) return false;
            current.Renderer.control_text = st.Text;
            if (type == GridCellTypeName.ComboBox || type == GridCellTypeName.ColorEdit)
            {
                drop_is_color = type == GridCellTypeName.ColorEdit;
                if (!drop_is_color)
                {
                    var sa = new GridCurrentCellShowingDropDownEventArgs();
                    CurrentCellShowingDropDown?.Invoke(this, sa);
                    if (sa.Cancel) return false;
                }
                drop_list.Items.Clear();
                if (drop_is_color)
                {
                    if (Array.IndexOf(color_names, st.Text) < 0 && st.Text != "") drop_list.Items.Add(st.Text);
                    drop_list.Items.AddRange(color_names);
                }
                else foreach (string s in st.ChoiceList) drop_list.Items.Add(s);
                drop_list.Font = Font;
                drop_list.ItemHeight = Math.Max(16, Font.Height + 2);
                int idx = drop_list.Items.IndexOf(st.Text);
                if (idx >= 0) drop_list.SelectedIndex = idx;
                var host = (ToolStripControlHost)drop_down.Items[0];
                host.Size = new Size(Math.Max(b.Width, 80), Math.Max(1, Math.Min(drop_list.Items.Count, 12)) * drop_list.ItemHeight + 4);
                editing = true;
                drop_picked = false;
                drop_down.Show(this, new Point(b.X, b.Bottom));
                drop_list.Location = Point.Empty;       // Mono's host leaves the list below the drop-down's top
                drop_list.Focus();
                if (!drop_is_color) CurrentCellShowedDropDown?.Invoke(this, EventArgs.Empty);
                return true;
            }
            if (type != GridCellTypeName.TextBox) return false;
            editing = true;
            text_editor.Font = FontOf(st);
            text_editor.TextAlign = st.HorizontalAlignment == GridHorizontalAlignment.Center ? HorizontalAlignment.Center :
                                    st.HorizontalAlignment == GridHorizontalAlignment.Right ? HorizontalAlignment.Right : HorizontalAlignment.Left;
            text_editor.Text = st.Text;
            text_editor.SetBounds(b.X + 2, b.Y + Math.Max(1, (b.Height - text_editor.Height) / 2), Math.Max(10, b.Width - 4), text_editor.Height);
            text_editor.Visible = true;
            text_editor.Focus();
            text_editor.SelectAll();
            return true;
        }

        void Pick()
        {
            if (drop_list.SelectedIndex < 0) return;
            current.Renderer.control_text = drop_list.SelectedItem.ToString();
            drop_picked = true;
            drop_down.Close();
        }

        // The list closed: CloseDropDown sees the choice in Renderer.ControlText, then the value is committed.
        void DropDownClosed()
        {
            if (!editing) return;
            if (!drop_is_color) CurrentCellCloseDropDown?.Invoke(this, new PopupClosedEventArgs());
            string t = current.Renderer.control_text;
            editing = false;
            current.Renderer.control_text = null;
            if (drop_picked) Commit(t);
            Focus();
            Invalidate();
        }

        void Commit(string text)
        {
            var st = this[current.row, current.col];
            if (st.Text == text) return;
            st.CellValue = text;
            CurrentCellChanged?.Invoke(this, EventArgs.Empty);
        }

        internal void EndEdit(bool save, bool refocus = true)
        {
            if (!editing) return;
            if (drop_down.Visible) { drop_down.Close(); return; }
            editing = false;
            current.Renderer.control_text = null;
            if (text_editor.Visible)
            {
                string t = text_editor.Text;
                text_editor.Visible = false;
                if (save) Commit(t);
                if (refocus) Focus();
            }
            Invalidate();
        }
    }

    // Prints the grid's rows page after page, scaled to the page width.
    public class GridPrintDocument : PrintDocument
    {
        readonly GridControl grid;
        int next_row;
        public GridPrintDocument(GridControlBase g, bool printPreview) { grid = (GridControl)g; }

        protected override void OnBeginPrint(PrintEventArgs e) { base.OnBeginPrint(e); next_row = -1; }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);
            var all_rows = grid.Visible(true, int.MaxValue, true);
            var cols = grid.Visible(false, int.MaxValue, true);
            var head = all_rows.FindAll(s => s.index <= grid.Rows.HeaderCount);
            int width = 0;
            foreach (var s in cols) width += s.size;
            var m = e.MarginBounds;
            float scale = Math.Min(1f, m.Width / (float)Math.Max(1, width));
            int height_left = (int)(m.Height / scale), pos = 0;
            var page = new System.Collections.Generic.List<GridControl.Span>();
            foreach (var s in head) { page.Add(new GridControl.Span { index = s.index, pos = pos, size = s.size }); pos += s.size; }
            int k = all_rows.FindIndex(s => s.index > grid.Rows.HeaderCount && s.index > next_row);
            for (; k >= 0 && k < all_rows.Count; k++)
            {
                var s = all_rows[k];
                if (pos + s.size > height_left && page.Count > head.Count) break;
                page.Add(new GridControl.Span { index = s.index, pos = pos, size = s.size });
                pos += s.size;
                next_row = s.index;
            }
            var g = e.Graphics;
            var state = g.Save();
            // Mono sizes and places printed text right only in points; a hundredth of an inch is 0.72 of them.
            g.PageUnit = GraphicsUnit.Point;
            g.ScaleTransform(0.72f, 0.72f);
            g.TranslateTransform(m.X, m.Y);
            g.ScaleTransform(scale, scale);
            grid.PaintCells(g, page, cols, false);
            g.Restore(state);
            e.HasMorePages = k >= 0 && k < all_rows.Count;
        }
    }
}
