// Stands in for Syncfusion XlsIO (namespace Syncfusion.XlsIO): only the members this program uses,
// written from its callers. ClosedXML reads, calculates and writes the .xlsx files.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using ClosedXML.Excel;

namespace Syncfusion.XlsIO
{
    public enum ExcelVersion { Excel2013 }
    public enum ExcelFindType { Text }
    public enum ExcelHAlign { HAlignCenter }
    public enum ExcelVAlign { VAlignCenter }
    public enum ExcelPattern { Percent125, ForwardDiagonal }
    // Indexes into Excel's default 56-colour palette (8 to 63).
    public enum ExcelKnownColors { Black = 8, White = 9, Red = 10, Bright_green = 11, Blue = 12, Yellow = 13, Green = 17, Dark_blue = 18, Light_blue = 48, Orange = 53 }

    public interface IApplication
    {
        ExcelVersion DefaultVersion { set; }
        Workbooks Workbooks { get; }
    }
    public interface IWorkbook
    {
        Worksheets Worksheets { get; }
        Styles Styles { get; }
        void SaveAs(string file);
    }
    public interface IWorksheet
    {
        string Name { get; set; }
        IMigrantRange MigrantRange { get; }
        IRange Range { get; }
        IRange UsedRange { get; }
        IWorkbook Workbook { get; }
        AutoFilters AutoFilters { get; }
        CalcEngine CalcEngine { get; }
        void EnableSheetCalculations();
        IRange[] FindAll(string text, ExcelFindType type);
        void SetDefaultRowStyle(int first_row, int last_row, IStyle style);
    }
    public interface IRange
    {
        int Row { get; }
        int Column { get; }
        string Address { get; }
        string Value { get; set; }
        string CalculatedValue { get; }
        string Text { get; }
        string Formula { set; }
        DateTime DateTime { set; }
        string NumberFormat { set; }
        IStyle CellStyle { get; }
        IRange this[string address] { get; }
        IRange this[int row, int column, int last_row, int last_column] { get; }
        void Merge();
        void BorderAround();
        void FreezePanes();
        void AutofitColumns();
        void AutofitRows();
    }
    public interface IMigrantRange : IRange
    {
        void ResetRowColumn(int row, int column);
    }
    public interface IStyle
    {
        Color Color { get; set; }
        Color PatternColor { set; }
        ExcelPattern FillPattern { set; }
        ExcelHAlign HorizontalAlignment { set; }
        ExcelVAlign VerticalAlignment { set; }
        IFont Font { get; }
    }
    public interface IFont
    {
        ExcelKnownColors Color { set; }
        Color RGBColor { get; }
    }

    /// <summary>
    /// XlsIO's ExcelEngine is IDisposable, while this one holds nothing to release and has no
    /// Dispose.
    /// </summary>
    public class ExcelEngine
    {
        public IApplication Excel { get; } = new Application();
    }
    class Application : IApplication
    {
        /// <summary>
        /// The version is ignored here, while XlsIO uses it as the file format of the workbooks it
        /// creates.
        /// </summary>
        public ExcelVersion DefaultVersion { set { } }
        public Workbooks Workbooks { get; } = new Workbooks();
    }
    public class Workbooks
    {
        public IWorkbook Create(int sheets)
        {
            var wb = new XLWorkbook();
            for (int i = 1; i <= sheets; i++)
                wb.AddWorksheet("Sheet" + i);
            return new Workbook(wb);
        }
        // The whole file is read into memory: callers close the stream before SaveAs.
        public IWorkbook Open(Stream stream)
        {
            var copy = new MemoryStream();
            stream.CopyTo(copy);
            copy.Position = 0;
            return new Workbook(new XLWorkbook(copy));
        }
    }
    class Workbook : IWorkbook
    {
        internal readonly XLWorkbook wb;
        public Workbook(XLWorkbook wb) { this.wb = wb; }
        public Worksheets Worksheets => new Worksheets(this);
        public Styles Styles { get; } = new Styles();
        public void SaveAs(string file)
        {
            wb.FullCalculationOnLoad = true;
            wb.SaveAs(file);
        }
    }
    public class Worksheets : IEnumerable
    {
        readonly Workbook book;
        internal Worksheets(Workbook book) { this.book = book; }
        public IWorksheet this[int index] => new Worksheet(book, book.wb.Worksheet(index + 1));
        public IEnumerator GetEnumerator() => book.wb.Worksheets.Select(s => new Worksheet(book, s)).GetEnumerator();
    }
    // Sheet calculation is always on: ClosedXML calculates formulas when their value is read.
    public class CalcEngine
    {
        /// <summary>
        /// Nothing reads these settings, and each Worksheets lookup builds a new Worksheet with a
        /// fresh CalcEngine, so values set here are not kept; in XlsIO they steer the sheet's
        /// calculation.
        /// </summary>
        public int MaximumRecursiveCalls { get; set; }
        public bool RethrowLibraryComputationExceptions { get; set; }
        public bool AllowShortCircuitIFs { get; set; }
        public bool UseFormulaValues { get; set; }
        public bool CalculatingSuspended { get; set; }
    }
    public class AutoFilters
    {
        public IRange FilterRange { set { ((Range)value).range.SetAutoFilter(); } }
    }
    // Named styles: the settings are kept and laid on rows by SetDefaultRowStyle.
    public class Styles
    {
        /// <summary>
        /// The name is ignored and the style is not added to the workbook, so it only keeps its
        /// settings for SetDefaultRowStyle, whereas XlsIO's Styles.Add registers a named style in
        /// the workbook.
        /// </summary>
        public IStyle Add(string name) => new Style(null);
    }
    class Worksheet : IWorksheet
    {
        readonly Workbook book;
        readonly IXLWorksheet ws;
        public Worksheet(Workbook book, IXLWorksheet ws) { this.book = book; this.ws = ws; }
        public string Name { get { return ws.Name; } set { ws.Name = value; } }
        public IMigrantRange MigrantRange => new Range(ws, 1, 1, 1, 1);
        public IRange Range => new Range(ws, 1, 1, XLHelper.MaxRowNumber, XLHelper.MaxColumnNumber);
        public IRange UsedRange
        {
            get
            {
                var a = (ws.RangeUsed() ?? ws.Range(1, 1, 1, 1)).RangeAddress;
                return new Range(ws, a.FirstAddress.RowNumber, a.FirstAddress.ColumnNumber, a.LastAddress.RowNumber, a.LastAddress.ColumnNumber);
            }
        }
        public IWorkbook Workbook => book;
        public AutoFilters AutoFilters => new AutoFilters();
        public CalcEngine CalcEngine { get; } = new CalcEngine();
        public void EnableSheetCalculations() { }
        // Cells whose shown text contains the text; null when there is none.
        public IRange[] FindAll(string text, ExcelFindType type)
        {
            var found = ws.CellsUsed().Where(c => XlsIO.Range.shown(c).Contains(text))
                .Select(c => (IRange)new Range(ws, c.Address.RowNumber, c.Address.ColumnNumber, c.Address.RowNumber, c.Address.ColumnNumber)).ToArray();
            return found.Length == 0 ? null : found;
        }
        public void SetDefaultRowStyle(int first_row, int last_row, IStyle style)
        {
            ((Style)style).apply(ws.Rows(first_row, last_row).Style);
        }
    }
    // A rectangle of cells; as an IMigrantRange a one-cell cursor that ResetRowColumn moves.
    // Values are read from and written to its top left cell; styles apply to all its cells.
    class Range : IMigrantRange
    {
        readonly IXLWorksheet ws;
        int r1, c1, r2, c2;
        public Range(IXLWorksheet ws, int r1, int c1, int r2, int c2) { this.ws = ws; this.r1 = r1; this.c1 = c1; this.r2 = r2; this.c2 = c2; }
        IXLCell cell => ws.Cell(r1, c1);
        internal IXLRange range => ws.Range(r1, c1, r2, c2);
        public void ResetRowColumn(int row, int column) { r1 = r2 = row; c1 = c2 = column; }
        public int Row => r1;
        public int Column => c1;
        public string Address => cell.Address.ToString();
        // As typed into the cell: "=" and the formula, or the value ("" for a blank).
        public string Value
        {
            get { return cell.HasFormula ? "=" + cell.FormulaA1 : text(cell.Value); }
            set
            {
                double d;
                if (value.Length == 0)
                    cell.Clear(XLClearOptions.Contents);
                else if (double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                    cell.Value = d;
                else
                    cell.Value = value;
            }
        }
        // The formula's result (the value saved in the file if it cannot be calculated), or the value.
        // Dates and times come as their serial number.
        public string CalculatedValue
        {
            get
            {
                try { return text(cell.Value); }
                catch (Exception) { return text(cell.CachedValue); }
            }
        }
        public string Text => shown(cell);
        public string Formula { set { cell.FormulaA1 = value.TrimStart('='); } }
        public DateTime DateTime { set { cell.Value = value; } }
        public string NumberFormat { set { range.Style.NumberFormat.Format = value; } }
        public IStyle CellStyle => new Style(range);
        public IRange this[string address]
        {
            get
            {
                var a = ws.Range(address).RangeAddress;
                return new Range(ws, a.FirstAddress.RowNumber, a.FirstAddress.ColumnNumber, a.LastAddress.RowNumber, a.LastAddress.ColumnNumber);
            }
        }
        public IRange this[int row, int column, int last_row, int last_column] => new Range(ws, row, column, last_row, last_column);
        public void Merge() { range.Merge(); }
        public void BorderAround() { range.Style.Border.OutsideBorder = XLBorderStyleValues.Thin; }
        // Rows above and columns left of this cell stay in view.
        public void FreezePanes() { ws.SheetView.Freeze(r1 - 1, c1 - 1); }
        public void AutofitColumns() { ws.Columns(c1, c2).AdjustToContents(); }
        public void AutofitRows() { ws.Rows(r1, r2).AdjustToContents(); }

        static string text(XLCellValue v)
        {
            return v.IsUnifiedNumber ? v.GetUnifiedNumber().ToString(CultureInfo.InvariantCulture) : v.ToString(CultureInfo.InvariantCulture);
        }
        // The text the cell shows, number format applied.
        internal static string shown(IXLCell c)
        {
            try { return c.GetFormattedString(); }
            catch (Exception) { return text(c.CachedValue); }
        }
    }
    class Style : IStyle
    {
        readonly IXLRange range; // null for a named style
        readonly List<Action<IXLStyle>> settings = new List<Action<IXLStyle>>();
        public Style(IXLRange range) { this.range = range; }
        void set(Action<IXLStyle> a)
        {
            if (range == null)
                settings.Add(a);
            else
                a(range.Style);
        }
        internal void apply(IXLStyle s) { foreach (var a in settings) a(s); }
        IXLStyle first => range.FirstCell().Style;
        // The fill colour; white when the cell has no fill.
        public Color Color
        {
            get { return first.Fill.PatternType == XLFillPatternValues.None ? Color.White : rgb(first.Fill.BackgroundColor); }
            set
            {
                if (value.A == 0)
                    set(s => s.Fill.PatternType = XLFillPatternValues.None);
                else
                    set(s => s.Fill.BackgroundColor = XLColor.FromColor(value));
            }
        }
        public Color PatternColor { set { set(s => s.Fill.PatternColor = XLColor.FromColor(value)); } }
        public ExcelPattern FillPattern
        {
            set { set(s => s.Fill.PatternType = value == ExcelPattern.Percent125 ? XLFillPatternValues.Gray125 : XLFillPatternValues.DarkDown); }
        }
        public ExcelHAlign HorizontalAlignment
        {
            set { set(s => s.Alignment.Horizontal = (XLAlignmentHorizontalValues)Enum.Parse(typeof(XLAlignmentHorizontalValues), value.ToString().Substring(6))); }
        }
        public ExcelVAlign VerticalAlignment
        {
            set { set(s => s.Alignment.Vertical = (XLAlignmentVerticalValues)Enum.Parse(typeof(XLAlignmentVerticalValues), value.ToString().Substring(6))); }
        }
        public IFont Font => new StyleFont(this);

        class StyleFont : IFont
        {
            readonly Style style;
            public StyleFont(Style style) { this.style = style; }
            public ExcelKnownColors Color { set { style.set(s => s.Font.FontColor = XLColor.FromIndex((int)value)); } }
            public Color RGBColor => style.rgb(style.first.Font.FontColor);
        }
        // Theme colours with their tint, palette indexes, and automatic (black) as RGB.
        Color rgb(XLColor c)
        {
            if (c.ColorType == XLColorType.Theme)
            {
                Color t = range.Worksheet.Workbook.Theme.ResolveThemeColor(c.ThemeColor).Color;
                double k = c.ThemeTint;
                Func<int, int> tint = v => (int)(k < 0 ? v * (1 + k) : v + (255 - v) * k);
                return Color.FromArgb(tint(t.R), tint(t.G), tint(t.B));
            }
            if (c.ColorType == XLColorType.Indexed && c.Indexed >= 64)
                return Color.Black;
            return c.Color;
        }
    }
}
