/*
 * Adapts a DataTable for WPF printing. The constructor copies layout settings from PrintInfo into
 * a DrawPage, then feeds it header lines, column captions, every row as strings and the column
 * widths. GetPage passes each page request to that DrawPage. The page count comes from
 * PageNumUtil, using the row count and the per-page limit on detail rows. All rows are loaded up
 * front, so the page count is always reported as valid.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;

using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

using Utils.Datas;

namespace Utils.Printers
{
    /// <summary>
    /// 将DataTable转换为能用于打印的DocumentPaginator,表中数据按String打印
    /// </summary>
    public class BillDataPaginator : DocumentPaginator
    {
        private DataTable _DataTable;
        private Size _PageSize;
        private int _DetailMaxRows;//每页最大行数,(不包括表头和统计行)
        DrawPage dp;


        /// <summary>
        /// The page size passed in is kept only for this property; DrawPage takes its widths and
        /// margins from PrintInfo.
        /// </summary>
        public override Size PageSize
        {
            get { return _PageSize; }
            set { _PageSize = value; }
        }

        public override bool IsPageCountValid
        {
            get { return true; }
        }

        public override int PageCount
        {
            get
            {
                return PageNumUtil.GetTotalPageCount(_DataTable.Rows.Count, _DetailMaxRows);
            }
        }
        public override IDocumentPaginatorSource Source
        {
            get { return null; }
        }


       

        public BillDataPaginator(DataTable dt, Size pagesize, Typeface typeface, PrintInfo printInfo)
        {
            _DataTable = dt;
            _PageSize = pagesize;
            // The same limit goes to DrawPage below, so PageCount and the pages that are drawn use
            // one rows-per-page value.
            _DetailMaxRows = printInfo.清单每页最大行数;

            dp = new DrawPage
            {
                InforsBeforeHead = printInfo.表前信息,
                FontSize_InforsBeforeHead = printInfo.表前信息字号,

                Title = string.Concat(printInfo.标题, "№", printInfo.单号),
                TitleFontSize = printInfo.标题字号,
                TitleMarginLeft = printInfo.标题左边距,

                PageWidth = printInfo.表头页宽,
                FontSize = printInfo.正文字号,
                FontSize_Footer = printInfo.页脚字号,
                MarginLeft = printInfo.正文左边距,
                MarginTop = printInfo.顶边距,
                DetailMaxRows = _DetailMaxRows,
                HeaderCharCount = printInfo.表头标签文字最大个数,
                HeaderColumnsCount = printInfo.表头列数,
                LineDistance = printInfo.行距,
                TypeFace = typeface,


                ShowPageNum = printInfo.是否打印页码,
                ShowPrinter = printInfo.是否打印打印人,

                ShowPrintTime = printInfo.是否打印打印时间,
                Printer = printInfo.打印人,

                AllowSum = printInfo.是否允许合计,
                SumColumnNames = printInfo.合计列的列名,

                InforsBeforeFooter = printInfo.页脚前信息,
                InforsAfterFooter = printInfo.页脚后信息,

                FontSize_InforsBeforeFooter = printInfo.页脚前信息字号,
                FontSize_InforsAfterFooter = printInfo.页脚后信息字号
            };
            //加表头
            if (printInfo.表头信息 != null && printInfo.表头信息.Count > 0)
            {
                foreach (var s in printInfo.表头信息)
                    dp.AddHeaders(s);
            }
            //加ColumnNames
            List<string> cns = new List<string>();
            foreach (DataColumn s in dt.Columns)
                cns.Add(s.Caption);
            dp.AddColumnNames(cns.ToArray());
            //加每行的数据
            foreach (DataRow dr in dt.Rows)
            {
                List<string> ds = new List<string>();
                for (int i = 0; i < dt.Columns.Count; i++)
                    ds.Add(dr[i].ToString());
                dp.AddRow(ds.ToArray());
            }

            //设置行列列宽
            dp.SetColumnWidths(printInfo.清单每列列宽.ToArray());
        }

        /// <summary>
        /// 得到每页要显示的DrawingVisual内容
        /// </summary>  
        public override DocumentPage GetPage(int pageNumber)
        {          
            // pageNumber goes to DrawPage unchanged; DocumentPaginator numbers pages from zero.
            return dp.GetPage(pageNumber);
        }
    }

}
