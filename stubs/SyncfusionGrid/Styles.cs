// Stand-in for the Syncfusion grid: cell styles (GridStyleInfo and friends) with fallback to range, table and base styles.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Windows.Forms;
using Syncfusion.Drawing;

namespace Syncfusion.Windows.Forms.Grid
{
    public enum GridHorizontalAlignment { Left, Center, Right }
    public enum GridVerticalAlignment { Top, Middle, Bottom }
    public enum GridBorderStyle { None, Standard, Solid }

    /// <summary>
    /// Only six cell type names are defined here, while Syncfusion's GridCellTypeName has many
    /// more, such as Static and PushButton.
    /// </summary>
    public static class GridCellTypeName
    {
        public const string TextBox = "TextBox";
        public const string Header = "Header";
        public const string CheckBox = "CheckBox";
        public const string ComboBox = "ComboBox";
        public const string Image = "Image";
        public const string ColorEdit = "ColorEdit";
    }

    public class GridCheckBoxCellInfo
    {
        internal readonly string checked_value, unchecked_value, indeterminate_value;
        internal readonly bool flat;
        public GridCheckBoxCellInfo(string checkedValue, string uncheckedValue, string indeterminateValue, bool flatLook)
        {
            checked_value = checkedValue; unchecked_value = uncheckedValue; indeterminate_value = indeterminateValue; flat = flatLook;
        }
    }

    public class GridBorder
    {
        internal readonly GridBorderStyle style;
        public GridBorder(GridBorderStyle s) { style = s; }
    }

    // Border settings come only from design-time code; they are kept but painting uses plain grid lines.
    public class GridBordersInfo
    {
        public GridBorder Top { get; set; }
        public GridBorder Left { get; set; }
        public GridBorder Right { get; set; }
        public GridBorder Bottom { get; set; }
    }

    /// <summary>
    /// Only Bold and Facename can be set here, and the size comes only from the Font constructor,
    /// whereas Syncfusion's GridFontInfo also exposes Size, Italic and Underline.
    /// </summary>
    public class GridFontInfo
    {
        internal GridStyleInfo owner;
        internal bool? bold;
        internal string face;
        internal float? size;
        public GridFontInfo() { }
        public GridFontInfo(Font f) { face = f.FontFamily.Name; size = f.SizeInPoints; bold = f.Bold; }
        public bool Bold { get { return bold ?? false; } set { bold = value; if (owner != null) owner.changed(); } }
        public string Facename { get { return face ?? ""; } set { face = value; if (owner != null) owner.changed(); } }
    }

    public class GridStyleInfo
    {
        readonly Dictionary<string, object> v = new Dictionary<string, object>();
        // Styles consulted, in order, for what this one leaves unset.
        internal Func<IEnumerable<GridStyleInfo>> parents;
        internal Action on_change;
        internal int row = -1, col = -1;

        internal void changed() { if (on_change != null) on_change(); }

        internal IEnumerable<GridStyleInfo> Chain()
        {
            yield return this;
            if (parents == null) yield break;
            foreach (var p in parents())
                foreach (var s in p.Chain()) yield return s;
        }

        internal bool Has(string k) { return v.ContainsKey(k); }
        internal object Get(string k, object def)
        {
            foreach (var s in Chain())
            {
                object o;
                if (s.v.TryGetValue(k, out o)) return o;
            }
            return def;
        }
        void Set(string k, object o) { v[k] = o; changed(); }
        internal void MergeFrom(GridStyleInfo s)
        {
            foreach (var kv in s.v) v[kv.Key] = kv.Value;
        }

        public object CellValue { get { return Get("value", ""); } set { Set("value", value ?? ""); } }
        public string Text { get { return (CellValue ?? "").ToString(); } set { CellValue = value; } }
        public string CellType { get { return (string)Get("type", GridCellTypeName.TextBox); } set { Set("type", value); } }
        public Color BackColor
        {
            get { var b = (BrushInfo)Get("interior", null); return b == null ? SystemColors.Window : b.Color; }
            set { Set("interior", new BrushInfo(value)); }
        }
        public BrushInfo Interior { get { return (BrushInfo)Get("interior", null); } set { Set("interior", value); } }
        public StringCollection ChoiceList { get { return (StringCollection)Get("choices", null) ?? new StringCollection(); } set { Set("choices", value); } }
        public GridCheckBoxCellInfo CheckBoxOptions
        {
            get { return (GridCheckBoxCellInfo)Get("check", null) ?? new GridCheckBoxCellInfo("True", "False", "", false); }
            set { Set("check", value); }
        }
        public GridHorizontalAlignment HorizontalAlignment { get { return (GridHorizontalAlignment)Get("halign", GridHorizontalAlignment.Left); } set { Set("halign", value); } }
        public GridVerticalAlignment VerticalAlignment { get { return (GridVerticalAlignment)Get("valign", GridVerticalAlignment.Top); } set { Set("valign", value); } }
        public int ImageIndex { get { return (int)Get("image", -1); } set { Set("image", value); } }
        public ImageList ImageList { get { return (ImageList)Get("imagelist", null); } set { Set("imagelist", value); } }
        public object Tag { get { return Get("tag", null); } set { Set("tag", value); } }
        public string CellTipText { get { return (string)Get("tip", ""); } set { Set("tip", value); } }
        public string BaseStyle { get { return (string)Get("base", null); } set { Set("base", value); } }
        public GridBordersInfo Borders
        {
            get { object o; if (!v.TryGetValue("borders", out o)) v["borders"] = o = new GridBordersInfo(); return (GridBordersInfo)o; }
        }
        // The font of this style alone; painting merges the fonts of the whole chain.
        public GridFontInfo Font
        {
            get
            {
                object o;
                if (!v.TryGetValue("font", out o)) { v["font"] = o = new GridFontInfo(); }
                ((GridFontInfo)o).owner = this;
                return (GridFontInfo)o;
            }
            set { if (value != null) { var f = new GridFontInfo { bold = value.bold, face = value.face, size = value.size, owner = this }; Set("font", f); } }
        }

        internal Font ResolveFont(Font basis)
        {
            bool? bold = null; string face = null; float? size = null;
            foreach (var s in Chain())
            {
                object o;
                if (!s.v.TryGetValue("font", out o)) continue;
                var f = (GridFontInfo)o;
                if (bold == null) bold = f.bold;
                if (face == null) face = f.face;
                if (size == null) size = f.size;
            }
            if (bold == null && face == null && size == null) return null;
            try
            {
                return new Font(string.IsNullOrEmpty(face) ? basis.FontFamily.Name : face, size ?? basis.SizeInPoints, bold == true ? FontStyle.Bold : FontStyle.Regular);
            }
            catch (ArgumentException) { return null; }
        }
    }

    public class GridBaseStyle
    {
        public string Name { get; set; }
        public GridStyleInfo StyleInfo { get; } = new GridStyleInfo();
    }

    public class GridBaseStylesMap
    {
        readonly Dictionary<string, GridBaseStyle> map = new Dictionary<string, GridBaseStyle>();
        readonly Action changed;

        internal GridBaseStylesMap(Action on_change)
        {
            changed = on_change;
            foreach (var n in new[] { "Standard", "Header", "Row Header", "Column Header" })
                Put(new GridBaseStyle { Name = n });
            var h = this["Header"].StyleInfo;
            h.CellType = GridCellTypeName.Header;
            h.Interior = new BrushInfo(GradientStyle.Vertical, Color.FromArgb(203, 199, 184), Color.FromArgb(238, 234, 216));
            h.VerticalAlignment = GridVerticalAlignment.Middle;
        }

        void Put(GridBaseStyle b)
        {
            map[b.Name] = b;
            var s = b.StyleInfo;
            s.on_change = changed;
            string name = b.Name;
            s.parents = () => Parents(name, s);
        }

        IEnumerable<GridStyleInfo> Parents(string name, GridStyleInfo s)
        {
            string p = s.Has("base") ? s.BaseStyle : name == "Row Header" || name == "Column Header" ? "Header" : name == "Standard" ? null : "Standard";
            GridBaseStyle b;
            if (p != null && p != name && map.TryGetValue(p, out b)) yield return b.StyleInfo;
        }

        public GridBaseStyle this[string name]
        {
            get { GridBaseStyle b; return map.TryGetValue(name, out b) ? b : null; }
        }

        // Design-time styles merge into those of the same name.
        public void AddRange(GridBaseStyle[] styles)
        {
            foreach (var b in styles)
            {
                GridBaseStyle old;
                if (b.Name != null && map.TryGetValue(b.Name, out old)) old.StyleInfo.MergeFrom(b.StyleInfo);
                else if (b.Name != null) Put(b);
            }
            changed();
        }
    }

    public class GridCellInfo
    {
        public int Row { get; set; }
        public int Col { get; set; }
        public GridStyleInfo StyleInfo { get; } = new GridStyleInfo();
    }

    public class GridRangeStyle
    {
        public GridRangeInfo Range { get; set; }
        public GridStyleInfo StyleInfo { get; } = new GridStyleInfo();
    }

    // Design-time cell entries: Row = Col = -1 means the whole table.
    public class GridCellInfoCollection
    {
        internal readonly List<GridCellInfo> items = new List<GridCellInfo>();
        readonly Action changed;
        internal GridCellInfoCollection(Action on_change) { changed = on_change; }
        public void AddRange(GridCellInfo[] cells) { items.AddRange(cells); changed(); }
    }

    public class GridRangeStyleCollection
    {
        internal readonly List<GridRangeStyle> items = new List<GridRangeStyle>();
        readonly Action changed;
        internal GridRangeStyleCollection(Action on_change) { changed = on_change; }
        public void AddRange(GridRangeStyle[] styles) { items.AddRange(styles); changed(); }
    }
}
