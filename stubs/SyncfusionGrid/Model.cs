// Stand-in for the Syncfusion grid: ranges, row/column operations, sizes and the model facade.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Syncfusion.Windows.Forms.Grid
{
    /// <summary>
    /// Table here is only a cell range reaching int.MaxValue, since this GridRangeInfo has no range
    /// type, unlike Syncfusion's, which tells cell, row, column and table ranges apart.
    /// </summary>
    public class GridRangeInfo
    {
        GridRangeInfo(int t, int l, int b, int r, bool empty) { Top = t; Left = l; Bottom = b; Right = r; IsEmpty = empty; }
        public int Top { get; }
        public int Left { get; }
        public int Bottom { get; }
        public int Right { get; }
        public bool IsEmpty { get; }
        public static GridRangeInfo Cells(int top, int left, int bottom, int right)
        {
            return new GridRangeInfo(Math.Min(top, bottom), Math.Min(left, right), Math.Max(top, bottom), Math.Max(left, right), false);
        }
        public static GridRangeInfo Cell(int row, int col) { return Cells(row, col, row, col); }
        public static GridRangeInfo Table() { return new GridRangeInfo(0, 0, int.MaxValue, int.MaxValue, false); }
        internal static readonly GridRangeInfo Empty = new GridRangeInfo(-1, -1, -1, -1, true);
        internal bool Contains(int r, int c) { return !IsEmpty && r >= Top && r <= Bottom && c >= Left && c <= Right; }
        internal bool Intersects(GridRangeInfo o) { return !(o.Left > Right || o.Right < Left || o.Top > Bottom || o.Bottom < Top); }
        internal bool SameAs(GridRangeInfo o) { return o.Top == Top && o.Left == Left && o.Bottom == Bottom && o.Right == Right; }
        public override string ToString() { return "R" + Top + "C" + Left + ":R" + Bottom + "C" + Right; }
    }

    public class GridRangeInfoList : IEnumerable
    {
        internal readonly List<GridRangeInfo> items = new List<GridRangeInfo>();
        readonly bool covered;
        readonly Action changed;
        internal GridRangeInfoList(bool covered_ranges, Action on_change) { covered = covered_ranges; changed = on_change; }

        // Covered ranges: re-adding the same range is ignored and a new range replaces those it overlaps.
        public void Add(GridRangeInfo r)
        {
            if (covered)
            {
                if (items.Exists(x => x.SameAs(r))) return;
                items.RemoveAll(x => x.Intersects(r));
            }
            items.Add(r);
            changed();
        }
        public GridRangeInfo ActiveRange { get { return items.Count > 0 ? items[items.Count - 1] : GridRangeInfo.Empty; } }
        internal void Clear() { items.Clear(); changed(); }
        public IEnumerator GetEnumerator() { return items.ToArray().GetEnumerator(); }
    }

    public class GridSelections
    {
        internal GridSelections(GridRangeInfoList l) { Ranges = l; }
        public GridRangeInfoList Ranges { get; }
    }

    public class GridModelOptions
    {
        public GridCellActivateAction ActivateCurrentCellBehavior { get; set; } = GridCellActivateAction.DblClickOnCell;
    }

    /// <summary>
    /// Syncfusion's GridModel also holds the row and column counts and the cell data behind an
    /// indexer; this one has only the covered and selected range lists and the options.
    /// </summary>
    public class GridModel
    {
        internal GridModel(GridControl g)
        {
            CoveredRanges = new GridRangeInfoList(true, g.Changed);
            SelectedRanges = new GridRangeInfoList(false, g.Changed);
        }
        public GridRangeInfoList CoveredRanges { get; }
        public GridRangeInfoList SelectedRanges { get; }
        public GridModelOptions Options { get; } = new GridModelOptions();
    }

    // Per-row (or per-column) settings; indexes past the end read as defaults.
    internal class GridLines
    {
        internal readonly List<int> size = new List<int>();   // -1 = default size
        internal readonly List<bool> hidden = new List<bool>();
        internal int header_count;
        internal int frozen_count;
        void Grow(int i) { while (size.Count <= i) { size.Add(-1); hidden.Add(false); } }
        internal int GetSize(int i, int def) { return i >= 0 && i < size.Count && size[i] >= 0 ? size[i] : def; }
        internal void SetSize(int i, int v) { if (i < 0) return; Grow(i); size[i] = Math.Max(0, v); }
        internal bool IsHidden(int i) { return i >= 0 && i < hidden.Count && hidden[i]; }
        internal void SetHidden(int i, bool h) { if (i < 0) return; Grow(i); hidden[i] = h; }
        internal void Insert(int at, int n)
        {
            if (at >= size.Count) return;
            size.InsertRange(at, new int[n].Populate(-1)); hidden.InsertRange(at, new bool[n]);
        }
        internal void Remove(int from, int n)
        {
            if (from >= size.Count) return;
            n = Math.Min(n, size.Count - from); size.RemoveRange(from, n); hidden.RemoveRange(from, n);
        }
    }

    internal static class ArrayExt
    {
        internal static int[] Populate(this int[] a, int v) { for (int i = 0; i < a.Length; i++) a[i] = v; return a; }
    }

    public class GridSizeIndexer
    {
        readonly GridControl grid; readonly bool rows;
        internal GridSizeIndexer(GridControl g, bool r) { grid = g; rows = r; }
        public int this[int index]
        {
            get { return grid.SizeOf(rows, index); }
            set { (rows ? grid.row_lines : grid.col_lines).SetSize(index, value); grid.LayoutChanged(); }
        }
    }

    public class GridHiddenIndexer
    {
        readonly GridControl grid; readonly bool rows;
        internal GridHiddenIndexer(GridControl g, bool r) { grid = g; rows = r; }
        public bool this[int index]
        {
            get { return (rows ? grid.row_lines : grid.col_lines).IsHidden(index); }
            set { (rows ? grid.row_lines : grid.col_lines).SetHidden(index, value); grid.LayoutChanged(); }
        }
        public void SetRange(int from, int to, bool hide)
        {
            for (int i = from; i <= to; i++) (rows ? grid.row_lines : grid.col_lines).SetHidden(i, hide);
            grid.LayoutChanged();
        }
    }

    public class GridModelRowColOperations
    {
        readonly GridControl grid; readonly bool rows;
        internal GridModelRowColOperations(GridControl g, bool r) { grid = g; rows = r; Hidden = new GridHiddenIndexer(g, r); }
        GridLines lines { get { return rows ? grid.row_lines : grid.col_lines; } }
        // Index of the last header row (column): 0 by default.
        public int HeaderCount { get { return lines.header_count; } set { lines.header_count = Math.Max(0, value); grid.LayoutChanged(); } }
        public int FrozenCount { get { return lines.frozen_count; } set { lines.frozen_count = Math.Max(0, value); grid.LayoutChanged(); } }
        public GridHiddenIndexer Hidden { get; }
        public bool InsertRange(int at, int count) { return grid.InsertLines(rows, at, count); }
        // from <= to removes from..to; from > to removes `to` lines starting at from.
        public bool RemoveRange(int from, int to)
        {
            int n = from <= to ? to - from + 1 : to;
            return grid.RemoveLines(rows, from, n);
        }
    }

    public class GridColWidth
    {
        internal readonly int index, width;
        public GridColWidth(int index, int width) { this.index = index; this.width = width; }
    }
    public class GridRowHeight
    {
        internal readonly int index, height;
        public GridRowHeight(int index, int height) { this.index = index; this.height = height; }
    }
    public class GridColWidthsCollection
    {
        readonly GridControl grid;
        internal GridColWidthsCollection(GridControl g) { grid = g; }
        public void AddRange(GridColWidth[] w) { foreach (var x in w) grid.ColWidths[x.index] = x.width; }
    }
    public class GridRowHeightsCollection
    {
        readonly GridControl grid;
        internal GridRowHeightsCollection(GridControl g) { grid = g; }
        public void AddRange(GridRowHeight[] h) { foreach (var x in h) grid.RowHeights[x.index] = x.height; }
    }
}
