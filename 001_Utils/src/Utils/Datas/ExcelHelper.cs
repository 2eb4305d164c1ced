/*
 * Moves tabular data between Excel files and ADO.NET DataTables using Aspose.Cells. ReadExcel
 * turns each worksheet of a workbook into a DataTable inside one DataSet, and it logs read errors
 * instead of throwing them. ExportExcel writes one DataTable to the first sheet of a new workbook,
 * with a merged title row, a column-name row and text data rows, and saves it to the given path.
 * The two methods share no state.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Aspose.Cells;
using System.IO;

namespace Utils.Datas
{
    public class ExcelHelper
    {
        public static DataSet ReadExcel(string fileName,int firstRow = 0, int firstColumn = 0, int invalidEndRowNumber = 0)
        {
            DataSet dsRes = new DataSet();
            try
            {
                // An empty name or a missing file returns null, while read errors return the
                // DataSet built so far. Callers must therefore handle both null and an empty set.
                if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName))
                {
                    return null;
                }
                Workbook workBook = new Workbook(fileName);
                foreach(Worksheet worksheet in workBook.Worksheets)
                {
                    Cells cells = worksheet.Cells;
                    // A sheet whose Cells is null stops the whole read and returns null, which
                    // discards sheets already added.
                    if (cells == null)
                    {
                        return null;
                    }
                    // For example, MaxDataRow 10 (eleven rows), firstRow 0 and invalidEndRowNumber
                    // 2 export nine rows; the first holds the names, leaving eight data rows.
                    try
                    {
                        // The row at firstRow supplies the column names, and the last
                        // invalidEndRowNumber rows are left out. Each table is named after its
                        // sheet, and sheets without data rows are left out.
                        DataTable dt = cells.ExportDataTable(firstRow, firstColumn, cells.MaxDataRow + 1 - firstRow - invalidEndRowNumber, cells.MaxDataColumn + 1 - firstColumn, true);
                        dt.TableName = worksheet.Name;
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            dsRes.Tables.Add(dt);
                        }
                    }
                    catch (Exception e)
                    {
                        // A sheet that fails is logged with its name and skipped, so the remaining
                        // sheets are still read.
                        LogUtil.LogError("读取Excel内容失败：worksheet.Name" + worksheet.Name + "  " + e.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures outside a single sheet, such as opening the workbook, are logged, and
                // whatever tables were already added are returned.
                LogUtil.LogError("读取Excel内容失败：" + ex.Message);
            }
            return dsRes;
        }
        public static void ExportExcel(DataTable dt, string headerText, string path)
        {
            Workbook book = new Workbook();
            Worksheet sheet = book.Worksheets[0];
            Cells cells = sheet.Cells;

            // There are three styles, all centred in the same font: the title (18 bold), the
            // column names (14 bold, wrapped, thin borders) and the data cells (12, thin borders).
            Style style1 = book.Styles[book.Styles.Add()];
            style1.HorizontalAlignment = TextAlignmentType.Center;
            style1.Font.Name = "宋体";
            style1.Font.Size = 18;
            style1.Font.IsBold = true;

            Style style2 = book.Styles[book.Styles.Add()];
            style2.HorizontalAlignment = TextAlignmentType.Center;
            style2.Font.Name = "宋体";
            style2.Font.Size = 14;
            style2.Font.IsBold = true;
            style2.IsTextWrapped = true;
            style2.Borders[BorderType.TopBorder].LineStyle = CellBorderType.Thin;
            style2.Borders[BorderType.BottomBorder].LineStyle = CellBorderType.Thin;
            style2.Borders[BorderType.LeftBorder].LineStyle = CellBorderType.Thin;
            style2.Borders[BorderType.RightBorder].LineStyle = CellBorderType.Thin;

            Style style3 = book.Styles[book.Styles.Add()];
            style3.HorizontalAlignment = TextAlignmentType.Center;
            style3.Font.Name = "宋体";
            style3.Font.Size = 12;
            style3.Borders[BorderType.TopBorder].LineStyle = CellBorderType.Thin;
            style3.Borders[BorderType.BottomBorder].LineStyle = CellBorderType.Thin;
            style3.Borders[BorderType.LeftBorder].LineStyle = CellBorderType.Thin;
            style3.Borders[BorderType.RightBorder].LineStyle = CellBorderType.Thin;


            // Row 0 holds the title, row 1 the column names, and DataTable row i goes to sheet row
            // i + 2. For example, 3 columns and 5 rows fill sheet rows 0 to 6.
            int Colnum = dt.Columns.Count;
            int Rownum = dt.Rows.Count;

            //动态合并标题列
            cells.Merge(0, 0, 1, Colnum);
            cells[0, 0].PutValue(headerText);
            cells[0, 0].SetStyle(style1);
            cells.SetRowHeight(0, 38);

            //生成行1 列名行
            for (int i = 0; i < Colnum; i++)
            {
                cells[1, i].PutValue(dt.Columns[i].ColumnName);
                cells[1, i].SetStyle(style2);
                cells.SetRowHeight(1, 25);
            }

            //生成数据行
            for (int i = 0; i < Rownum; i++)
            {
                for (int k = 0; k < Colnum; k++)
                {
                    // Every value is written as its ToString text, so numbers and dates land as
                    // text cells, and DBNull becomes empty.
                    cells[2 + i, k].PutValue(dt.Rows[i][k].ToString());
                    cells[2 + i, k].SetStyle(style3);
                }
                cells.SetRowHeight(2 + i, 24);

            }
            book.Save(path);
        }
    }
}
