/*
 * Lays out one printable page of a tabular report as a WPF DocumentPage. The page holds optional
 * info lines, a title, key/value header blocks, a bordered detail table, an optional totals row,
 * more info lines and a footer. Callers first set properties and call AddColumnNames, then fill
 * the shared lists with AddHeaders and AddRow, and finally call GetPage once per page index. Every
 * drawing helper takes the current y coordinate and returns the y where the next line should
 * start, so GetPage threads one running y through the whole layout. Measuring and drawing each
 * text run is handed to PrinterUtil.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Documents;
using Utils.Datas;

namespace Utils.Printers
{
    public class DrawPage
    {
        /// <summary>
        /// Defaults are in WPF device-independent units; PageWidth is used only to spread header
        /// and footer pairs over equal columns.
        /// </summary>
        private double _PageWidth = 800;
        private double _TitleFontSize = 20;
        private double _TitleMarginLeft = 20;
        private double _MarginLeft = 20;
        private double _MarginTop = 20;
        private double _LineDistance = 4;
        private double _FontSize = 16;

        private double _FontSize_Footer = 10;

        private Typeface _TypeFace = new Typeface("SimSun");
        /// <summary>
        /// HeaderColumnsCount is how many key/value pairs share one header line; HeaderCharCount
        /// sets the key width, counted in wide CJK characters, after which the value starts.
        /// </summary>
        private int _HeaderColumnsCount = 3;
        private int _HeaderCharCount = 4;
        /// <summary>
        /// Number of detail rows per page; also the divisor for the total page count shown in the
        /// footer.
        /// </summary>
        private int _DetailMaxRows = 6;
        /// <summary>
        /// Each header dictionary is drawn as its own block of key/value pairs, with blocks stacked
        /// in the order they were added.
        /// </summary>
        private List<Dictionary<string, string>> _Headers;
        private string[] _ColumnNames;
        private double[] _ColumnWidths = null;
        /// <summary>
        /// Rows are keyed by column name; a missing key is drawn as an empty cell.
        /// </summary>
        private List<Dictionary<string, string>> _DetailRows;
        /// <summary>
        /// Width, in wide characters, given to every column that has no explicit width from
        /// SetColumnWidths.
        /// </summary>
        private int _DefaultWidth_CharCount = 4;

        public DrawPage()
        {
            _Headers = new List<Dictionary<string, string>>();
            _DetailRows = new List<Dictionary<string, string>>();
        }

        public double FontSize_InforsBeforeHead { get; set; }
        public IList<string> InforsBeforeHead { get; set; }
        public double PageWidth
        {
            get { return _PageWidth; }
            set { _PageWidth = value; }
        }
        public string Title { get; set; }
        public double TitleFontSize
        {
            get { return _TitleFontSize; }
            set { _TitleFontSize = value; }
        }
        public double TitleMarginLeft
        {
            get { return _TitleMarginLeft; }
            set { _TitleMarginLeft = value; }
        }
        public double MarginLeft
        {
            get { return _MarginLeft; }
            set { _MarginLeft = value; }
        }
        public double MarginTop
        {
            get { return _MarginTop; }
            set { _MarginTop = value; }
        }
        public double LineDistance
        {
            get { return _LineDistance; }
            set { _LineDistance = value; }
        }
        public double FontSize
        {
            get { return _FontSize; }
            set { _FontSize = value; }
        }
        public double FontSize_Footer
        {
            get { return _FontSize_Footer; }
            set { _FontSize_Footer = value; }
        }
        public Typeface TypeFace
        {
            get { return _TypeFace; }
            set { _TypeFace = value; }
        }
        public int HeaderColumnsCount
        {
            get { return _HeaderColumnsCount; }
            set { _HeaderColumnsCount = value; }
        }
        public int HeaderCharCount
        {
            get { return _HeaderCharCount; }
            set { _HeaderCharCount = value; }
        }
        public int DetailMaxRows
        {
            get { return _DetailMaxRows; }
            set { _DetailMaxRows = value; }
        }
        public IList<string> SumColumnNames { get; set; }
        public bool AllowSum { get; set; }
        public double FontSize_InforsBeforeFooter { get; set; }
        public double FontSize_InforsAfterFooter { get; set; }
        public IList<string> InforsBeforeFooter { get; set; }
        public IList<string> InforsAfterFooter { get; set; }
        public string Printer { get; set; }
        public bool ShowPrinter { get; set; }
        public bool ShowPrintTime { get; set; }
        public bool ShowPageNum { get; set; }
        public void AddHeaders(Dictionary<string, string> headers)
        {
            // Copies the pairs and appends a colon to each key, leaving the caller's dictionary
            // untouched.
            Dictionary<string, string> headerNew = new Dictionary<string, string>();
            foreach (var item in headers)
                headerNew.Add(item.Key + ":", item.Value);
            _Headers.Add(headerNew);
        }
        public void AddColumnNames(params string[] columnNames)
        {
            // Replaces any earlier names; must be set before AddRow(string[]) and before GetPage,
            // since both read it.
            _ColumnNames = columnNames;
        }
        public void SetColumnWidths(params double[] columnWidths)
        {
            // Widths are given left to right; columns beyond the supplied widths get the default
            // width.
            _ColumnWidths = columnWidths;
        }
        /// <summary>
        /// 添加行的数据，传入的values数组里面的值必须与AddColumnNames的对应起来
        /// </summary>
        /// <param name="values"></param>
        public void AddRow(params string[] values)
        {
            if (values == null || values.Count() == 0) throw new ApplicationException("AddRow(params string[] values)方法应该至少有一个参数");
            if (_ColumnNames == null || _ColumnNames.Count() == 0) throw new ApplicationException("请先调用AddColumnNames方法添加列名");
            Dictionary<string, string> row = new Dictionary<string, string>();
            // Values are matched to columns by position: extra values are dropped, and missing
            // ones leave the key absent, which PrepareRow later fills with empty text.
            for (int i = 0; i < _ColumnNames.Length; i++)
                if (i < values.Length) row.Add(_ColumnNames.ElementAt(i), values.ElementAt(i));
            _DetailRows.Add(row);
        }
        public void AddRow(Dictionary<string, string> values)
        {
            if (values == null || values.Count == 0) throw new ApplicationException("AddRow(Dictionary<string, string> values)方法添加的列至少应该有一列");
            // Stored as given, so keys that match no column name are never drawn.
            _DetailRows.Add(values);
        }
        public DocumentPage GetPage(int pageIndex)
        {
            DrawingVisual dv = new DrawingVisual();
            using (DrawingContext dc = dv.RenderOpen())
            {
                double startY = _MarginTop;//初始一个y坐标，以后每加入一行就自增上去
                if (InforsBeforeHead != null && InforsBeforeHead.Count > 0) startY = DrawInfos(dc, FontSize_InforsBeforeHead, _MarginLeft, startY, InforsBeforeHead.ToArray());
                startY = DrawTitle(dc, _TitleMarginLeft, startY, Title, _TitleFontSize);
                startY = DrawHeaders(dc, startY);
                List<double> columnWidthStartXs, columnWidthsAll;
                // The start list holds one more entry than there are columns, the last being the
                // table's right edge.
                columnWidthStartXs = GetColumnWidthsStartX(MarginLeft, _ColumnWidths, _ColumnNames.Length, out columnWidthsAll);
                // Draws the column names as the table's first row, using the same boxes as the
                // data rows.
                DrawDetail(startY, dc, _ColumnNames, columnWidthStartXs, columnWidthsAll, out startY);
                if (_DetailRows != null && _DetailRows.Count > 0)
                {
                    // Page pageIndex shows rows from pageIndex*DetailMaxRows onward; with 6 rows
                    // per page, page 1 shows rows 6 to 11, and a page past the end shows none.
                    var rows = _DetailRows.Skip(pageIndex * DetailMaxRows);
                    for (int i = 0; i < DetailMaxRows; i++)
                    {
                        // Stops early on the last page when fewer rows remain than DetailMaxRows.
                        if (i == rows.Count()) break;
                        List<string> rowValues = PrepareRow(rows.ElementAt(i), _ColumnNames);
                        DrawDetail(startY, dc, rowValues, columnWidthStartXs, columnWidthsAll, out startY);
                    }
                }
                // The totals row sums all detail rows, not only those on this page, and is
                // repeated on every page.
                DrawSumRow(startY, dc, columnWidthStartXs, columnWidthsAll, out startY);
                if (InforsBeforeFooter != null && InforsBeforeFooter.Count > 0) startY = DrawInfos(dc, FontSize_InforsBeforeFooter, _MarginLeft, startY, InforsBeforeFooter.ToArray());
                startY = DrawFooter(dc, startY, pageIndex);
                if (InforsAfterFooter != null && InforsAfterFooter.Count > 0) startY = DrawInfos(dc, FontSize_InforsAfterFooter, _MarginLeft, startY, InforsAfterFooter.ToArray());
            }
            return new DocumentPage(dv);
        }
        private double DrawTitle(DrawingContext dc, double startX, double startY, string Title, double titleFontSize)
        {
            double nextLineStartY;
            Point startPoint = new Point(startX, startY);
            PrinterUtil.DrawText(startPoint, dc, Title, titleFontSize, LineDistance, TypeFace, out nextLineStartY);
            return nextLineStartY;
        }
        private double DrawHeaders(DrawingContext dc, double startY)
        {
            double startYIn = startY;
            foreach (var item in _Headers)
                startYIn = DrawPairsInfo(dc, item, FontSize, HeaderCharCount, HeaderColumnsCount, startYIn);
            return startYIn;
        }
        /// <summary>
        /// Splits the span from marginLeft to width into equal columns and returns each column's
        /// left x; for width 800, margin 20 and 3 columns the step is 260 and the starts are 20,
        /// 280 and 540.
        /// </summary>
        private static List<double> GetAverageWidthsStartX(double width, double marginLeft, int columnsCount)
        {
            if (columnsCount == 0) throw new ApplicationException("columnsCount参数不允许为0");
            List<double> startXs = new List<double>();
            double x = marginLeft;
            startXs.Add(x);
            double wf = (width - marginLeft) / columnsCount;
            for (int i = 0; i < columnsCount - 1; i++)
            {
                x = x + wf;
                startXs.Add(x);
            }
            return startXs;
        }
        //columnWidths:如果比整个列数大，则只取前面几个
        private List<double> GetColumnWidthsStartX(double marginLeft, double[] columnWidths, int columnCount, out List<double> columnWidthsAll)
        {
            // A null width array means every column uses the default width.
            if (columnWidths == null) columnWidths = new double[0];
            columnWidthsAll = new List<double>();
            List<double> startXs = new List<double>();
            startXs.Add(marginLeft);       
            // Each column's right edge is the next column's start; margin 20 with widths 100 and
            // 50 gives starts 20, 120 and 170.
            foreach (var item in columnWidths)
            {
                double width = item;
                marginLeft = marginLeft + width;
                startXs.Add(marginLeft);
                columnWidthsAll.Add(width);
            }
            if (columnWidths.Length < columnCount)
            {
                // The default width is the rendered width of _DefaultWidth_CharCount wide
                // characters at the body font size.
                double width = PrinterUtil.GetWidth(_DefaultWidth_CharCount, FontSize, TypeFace);
                for (int i = 0; i < columnCount - columnWidths.Length; i++)
                {
                    marginLeft = marginLeft + width;
                    startXs.Add(marginLeft);
                    columnWidthsAll.Add(width);
                }
            }
            return startXs;
        }
        private void DrawDetail(double startY, DrawingContext dc, IList<string> values, List<double> columnWidthStartXs, List<double> columnWidthsAll, out double nextLineStartY)
        {
            // Leaves startY unchanged when values is empty; otherwise it ends with the next-line y
            // of the last cell, which for single-line cells in one font equals that of every cell.
            nextLineStartY = startY;
            Point startInfos = new Point(0, startY);
            for (int i = 0; i < values.Count; i++)
            {
                startInfos.X = columnWidthStartXs.ElementAt(i);
                // Each cell is a box of its column's width with a 0.5 border and 5 units of left
                // padding for the text.
                PrinterUtil.DrawTextWithRectangle(startInfos, dc, values[i], FontSize, TypeFace, columnWidthsAll[i], 0.5, 5, LineDistance, out nextLineStartY);
            }
        }
        private void DrawSumDetail(double startY, DrawingContext dc, IList<string> values, List<double> columnWidthStartXs, List<double> columnWidthsAll, out double nextLineStartY)
        {
            nextLineStartY = startY;
            Point startInfos = new Point(0, startY);
            bool hasSum = false;//是否有合计mark
            // Leading empty values are skipped and covered by one label box; if the first column
            // holds a total no label is drawn, and later empty values still draw as empty boxes.
            for (int i = 0; i < values.Count; i++)
            {
                if (i == 0 && string.IsNullOrEmpty(values[i])) hasSum = true;//如果第一个就是结果，说明这一列是一个合计行
                if (hasSum && string.IsNullOrEmpty(values[i])) continue;//如果合计行且数据为空，则不显示数据了
                if (hasSum)//只添加一次合计字符串
                {
                    hasSum = false;
                    double width = 0;
                    // The label box spans every column before the first non-empty value; widths
                    // 100, 80 and 60 with the total in column 2 give a width of 180.
                    for (int j = 0; j < i; j++)
                        width += columnWidthsAll[j];
                    // Padding of 180 + 5 - 80 = 105 puts the label text 5 units inside the last
                    // column it covers, just left of the first total.
                    double startMargin = width + 5 - columnWidthsAll[i - 1];
                    startInfos.X = columnWidthStartXs.ElementAt(0);
                    PrinterUtil.DrawTextWithRectangle(startInfos, dc, "合计", FontSize, TypeFace, width, 0.5, startMargin, LineDistance, out nextLineStartY);
                }
                startInfos.X = columnWidthStartXs.ElementAt(i);
                PrinterUtil.DrawTextWithRectangle(startInfos, dc, values[i], FontSize, TypeFace, columnWidthsAll[i], 0.5, 5, LineDistance, out nextLineStartY);
            }
        }
        private void DrawSumRow(double startY, DrawingContext dc, List<double> columnWidthStartXs, List<double> columnWidthsAll, out double nextLineStartY)
        {
            // With AllowSum off nothing is drawn and y is unchanged.
            if (AllowSum == false)
            {
                nextLineStartY = startY;
            }
            else
            {
                List<string> sumRow = new List<string>();
                // Each column gets its total if listed in SumColumnNames and empty text otherwise,
                // keeping positions aligned with the column boxes.
                foreach (var item in _ColumnNames)
                    if (SumColumnNames.Contains(item))
                        sumRow.Add(GetSumValue(_DetailRows, item));
                    else
                        sumRow.Add(string.Empty);
                DrawSumDetail(startY, dc, sumRow, columnWidthStartXs, columnWidthsAll, out nextLineStartY);
            }
        }
        private string GetSumValue(List<Dictionary<string, string>> detailRows, string name)
        {
            decimal d = 0;
            foreach (var item in detailRows)
            {
                // Any row lacking the column makes the whole column's total empty; empty values
                // count as zero, and text that does not parse as a decimal throws.
                if (!item.Keys.Contains(name)) return string.Empty;
                if (string.IsNullOrEmpty(item[name])) continue;
                decimal tempD;
                if (decimal.TryParse(item[name], out tempD))
                    d += tempD;
                else throw new ApplicationException("计算合计数据出错");
            }
            return NumToStringUtil.GetPointAtMost(d, 2);
        }
        private List<string> PrepareRow(Dictionary<string, string> row, string[] columnNames)
        {
            List<string> rowNew = new List<string>();
            // Orders the row's values by column name so index i always matches column i.
            foreach (var item in columnNames)
                if (row.Keys.Contains(item))
                    rowNew.Add(row[item]);
                else rowNew.Add(string.Empty);
            return rowNew;
        }
        private double DrawPairsInfo(DrawingContext dc, Dictionary<string, string> infos, double fontSize, int charCount_Key, int columnsCount, double startY)
        {
            double nextLineStartY = startY;
            // Every key gets the same width, so the values in one column line up whatever the key
            // length.
            double width = PrinterUtil.GetWidth(charCount_Key, fontSize, TypeFace);
            List<double> columnWidthStartXs = GetAverageWidthsStartX(PageWidth, MarginLeft, columnsCount);
            Point startInfos = new Point(columnWidthStartXs[0], nextLineStartY);
            for (int i = 0; i < infos.Count; i++)
            {
                // Pairs fill the columns left to right and wrap; 7 pairs in 3 columns make lines
                // of 3, 3 and 1.
                int mod = i % columnsCount;
                startInfos.X = columnWidthStartXs[mod];
                if (mod == 0 && i != 0)
                {
                    // A new line starts below the previous pair, at the next-line y reported when
                    // its value was drawn.
                    startInfos.Y = nextLineStartY;
                }
                PrinterUtil.DrawText(startInfos, dc, infos.ElementAt(i).Key, fontSize, LineDistance, TypeFace);
                PrinterUtil.DrawText(new Point(startInfos.X + width, startInfos.Y), dc, infos.ElementAt(i).Value, fontSize, LineDistance, TypeFace, out nextLineStartY);
            }
            return nextLineStartY;
        }
        private double DrawInfos(DrawingContext dc, double fontSize, double startX, double startY, params string[] infos)
        {
            // Returns startY unchanged when there are no lines.
            if (infos == null || infos.Length == 0) return startY;
            double nextLineStartY = startY;
            Point startInfos = new Point(startX, nextLineStartY);
            foreach (var info in infos)
            {
                PrinterUtil.DrawText(startInfos, dc, info, fontSize, LineDistance, TypeFace, out nextLineStartY);
                // Each string is its own line, starting below the previous one.
                startInfos.Y = nextLineStartY;
            }
            return nextLineStartY;
        }
        private double DrawFooter(DrawingContext dc, double startY, int pageIndex)
        {
            // When no footer item is enabled the footer takes no space.
            if (!(ShowPrinter || ShowPrintTime || ShowPageNum)) return startY;
            Dictionary<string, string> footers = new Dictionary<string, string>();
            // Footer keys get five wide characters of width and up to three pairs share a line, so
            // the enabled items fit on one line.
            const int keyValueCharCount = 5;
            const int columnsCount = 3;
            if (ShowPrinter)
                footers.Add("打印人:", (string.IsNullOrEmpty(Printer) ? string.Empty : Printer));
            if (ShowPrintTime)
                footers.Add("打印时间:", DateTime.Now.ToString());
            if (ShowPageNum)
                footers.Add("第" + (pageIndex + 1) + "页", "共" + PageNumUtil.GetTotalPageCount(_DetailRows.Count, DetailMaxRows) + "页");
            return DrawPairsInfo(dc, footers, FontSize_Footer, keyValueCharCount, columnsCount, startY);
        }
    }
}
