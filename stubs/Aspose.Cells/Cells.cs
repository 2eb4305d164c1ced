// Stand-in for the Aspose.Cells library, which needs a paid licence key: only the members that
// Utils.Datas.ExcelHelper calls, with the work handed on to ClosedXML. Row and column indexes are
// zero-based, as the callers use them.
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ClosedXML.Excel;

namespace Aspose.Cells
{
    /// <summary>
    /// Mirrors the Aspose.Cells workbook, sheet, cell and style types over ClosedXML: every
    /// zero-based index becomes ClosedXML's one-based one, and each indexer call builds a new
    /// wrapper.
    /// </summary>
    public enum TextAlignmentType { General, Left, Center, Right }

    public enum BorderType { TopBorder, BottomBorder, LeftBorder, RightBorder }

    public enum CellBorderType { None, Thin, Medium, Thick }

    public class Workbook
    {
        readonly XLWorkbook _book;

        /// <summary>A new workbook with one empty sheet.</summary>
        public Workbook()
        {
            _book = new XLWorkbook();
            _book.Worksheets.Add("Sheet1");
            Worksheets = new WorksheetCollection(_book);
        }

        /// <summary>
        /// ClosedXML opens and saves only Open XML workbooks such as .xlsx, so neither this
        /// constructor nor Save handles legacy .xls files, unlike Aspose.Cells, which picks the
        /// format by extension.
        /// </summary>
        public Workbook(string fileName)
        {
            _book = new XLWorkbook(fileName);
            Worksheets = new WorksheetCollection(_book);
        }

        public WorksheetCollection Worksheets { get; }

        public StyleCollection Styles { get; } = new StyleCollection();

        public void Save(string fileName)
        {
            _book.SaveAs(fileName);
        }
    }

    public class WorksheetCollection : IEnumerable<Worksheet>
    {
        readonly XLWorkbook _book;

        internal WorksheetCollection(XLWorkbook book)
        {
            _book = book;
        }

        public Worksheet this[int index] => new Worksheet(_book.Worksheet(index + 1));

        public IEnumerator<Worksheet> GetEnumerator() => _book.Worksheets.Select(s => new Worksheet(s)).GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class Worksheet
    {
        readonly IXLWorksheet _sheet;

        internal Worksheet(IXLWorksheet sheet)
        {
            _sheet = sheet;
            Cells = new Cells(sheet);
        }

        public string Name => _sheet.Name;

        public Cells Cells { get; }
    }

    public class Cells
    {
        readonly IXLWorksheet _sheet;

        internal Cells(IXLWorksheet sheet)
        {
            _sheet = sheet;
        }

        public Cell this[int row, int column] => new Cell(_sheet.Cell(row + 1, column + 1));

        /// <summary>Index of the last row holding data, -1 on an empty sheet.</summary>
        public int MaxDataRow => (_sheet.LastRowUsed()?.RowNumber() ?? 0) - 1;

        /// <summary>Index of the last column holding data, -1 on an empty sheet.</summary>
        public int MaxDataColumn => (_sheet.LastColumnUsed()?.ColumnNumber() ?? 0) - 1;

        public void Merge(int firstRow, int firstColumn, int totalRows, int totalColumns)
        {
            _sheet.Range(firstRow + 1, firstColumn + 1, firstRow + totalRows, firstColumn + totalColumns).Merge();
        }

        public void SetRowHeight(int row, double height)
        {
            _sheet.Row(row + 1).Height = height;
        }

        /// <summary>
        /// The cells of the given block as text; with exportColumnName its first row names the columns.
        /// </summary>
        public DataTable ExportDataTable(int firstRow, int firstColumn, int totalRows, int totalColumns, bool exportColumnName)
        {
            // Every column is a string column filled with each cell's formatted text, whereas
            // Aspose.Cells' ExportDataTable keeps typed values and gives all strings only through
            // ExportDataTableAsString.
            var table = new DataTable();
            for (int c = 0; c < totalColumns; c++)
            {
                string name = exportColumnName ? this[firstRow, firstColumn + c].Text : string.Empty;
                table.Columns.Add(string.IsNullOrEmpty(name) || table.Columns.Contains(name) ? "Column" + (c + 1) : name);
            }
            for (int r = exportColumnName ? 1 : 0; r < totalRows; r++)
            {
                var row = table.NewRow();
                for (int c = 0; c < totalColumns; c++)
                    row[c] = this[firstRow + r, firstColumn + c].Text;
                table.Rows.Add(row);
            }
            return table;
        }
    }

    public class Cell
    {
        readonly IXLCell _cell;

        internal Cell(IXLCell cell)
        {
            _cell = cell;
        }

        internal string Text => _cell.GetFormattedString();

        public void PutValue(string value)
        {
            _cell.SetValue(value);
        }

        public void SetStyle(Style style)
        {
            var s = _cell.Style;
            s.Alignment.Horizontal = style.HorizontalAlignment == TextAlignmentType.Center ? XLAlignmentHorizontalValues.Center
                : style.HorizontalAlignment == TextAlignmentType.Left ? XLAlignmentHorizontalValues.Left
                : style.HorizontalAlignment == TextAlignmentType.Right ? XLAlignmentHorizontalValues.Right
                : XLAlignmentHorizontalValues.General;
            s.Alignment.WrapText = style.IsTextWrapped;
            if (!string.IsNullOrEmpty(style.Font.Name)) s.Font.FontName = style.Font.Name;
            if (style.Font.Size > 0) s.Font.FontSize = style.Font.Size;
            s.Font.Bold = style.Font.IsBold;
            s.Border.TopBorder = ToBorder(style.Borders[BorderType.TopBorder].LineStyle);
            s.Border.BottomBorder = ToBorder(style.Borders[BorderType.BottomBorder].LineStyle);
            s.Border.LeftBorder = ToBorder(style.Borders[BorderType.LeftBorder].LineStyle);
            s.Border.RightBorder = ToBorder(style.Borders[BorderType.RightBorder].LineStyle);
        }

        static XLBorderStyleValues ToBorder(CellBorderType type)
        {
            switch (type)
            {
                case CellBorderType.Thin: return XLBorderStyleValues.Thin;
                case CellBorderType.Medium: return XLBorderStyleValues.Medium;
                case CellBorderType.Thick: return XLBorderStyleValues.Thick;
                default: return XLBorderStyleValues.None;
            }
        }
    }

    public class StyleCollection
    {
        readonly List<Style> _styles = new List<Style>();

        /// <summary>Adds a new style and gives its index.</summary>
        public int Add()
        {
            _styles.Add(new Style());
            return _styles.Count - 1;
        }

        public Style this[int index] => _styles[index];
    }

    public class Style
    {
        public TextAlignmentType HorizontalAlignment { get; set; }
        public bool IsTextWrapped { get; set; }
        public Font Font { get; } = new Font();
        public BorderCollection Borders { get; } = new BorderCollection();
    }

    public class Font
    {
        public string Name { get; set; }
        public double Size { get; set; }
        public bool IsBold { get; set; }
    }

    public class BorderCollection
    {
        readonly Dictionary<BorderType, Border> _borders = new Dictionary<BorderType, Border>();

        public Border this[BorderType type]
        {
            get
            {
                Border border;
                if (!_borders.TryGetValue(type, out border))
                    _borders[type] = border = new Border();
                return border;
            }
        }
    }

    public class Border
    {
        public CellBorderType LineStyle { get; set; }
    }
}
