/*
 * Loads the first worksheet of an .xls or .xlsx workbook into a DataTable of strings, using NPOI's
 * HSSF reader for the older format and XSSF for the newer. Both branches take the second row as
 * column headers, read data rows starting two rows past the sheet's first row, and stop at the
 * first missing row.
 */
using System.Data;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace ScheduleExporter
{
    public class Import
    {
        /// <summary>
        /// Excel to System.Data.DataTable
        /// </summary>
        /// <param name="filePath">Path</param>
        /// <returns></returns>
        public static DataTable ExcelToDataTable(string filePath)
        {
            DataTable dt = new DataTable();
            string fileExt = Path.GetExtension(filePath).ToLowerInvariant();

            //Excel xls
            if (fileExt.Equals(".xls"))
            {
                HSSFWorkbook hssfworkbook;
                using (FileStream file = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                {
                    // The workbook constructor reads the stream into memory, so the file can be
                    // closed before the sheet is read.
                    hssfworkbook = new HSSFWorkbook(file);
                }
                ISheet sheet = hssfworkbook.GetSheetAt(0);

                //Header row
                IRow headerRow = sheet.GetRow(1);
                // LastCellNum is one past the last cell index, so a header filled from A to E
                // gives 5 columns. Cells to the right of that in data rows are ignored.
                int cellCount = headerRow.LastCellNum;
                for (int j = 0; j < cellCount; j++)
                {
                    ICell cell = headerRow.GetCell(j);
                    // A missing header cell gets the DataTable's default name, such as "Column1".
                    dt.Columns.Add(null != cell ? cell.ToString() : string.Empty);
                }

                //Content row
                for (int i = (sheet.FirstRowNum + 2); i <= sheet.LastRowNum; i++)
                {
                    // With FirstRowNum 0, data starts at row index 2, right under the header at
                    // index 1. A missing row ends the import, so rows after a gap are never read.
                    IRow irow = sheet.GetRow(i);
                    DataRow dr = dt.NewRow();
                    if (null == irow)
                    {
                        break;
                    }
                    for (int j = irow.FirstCellNum; j < cellCount; j++)
                    {
                        // A missing cell leaves its field as DBNull, and each present cell is
                        // stored as its display text through ToString.
                        if (null != irow.GetCell(j))
                            dr[j] = irow.GetCell(j).ToString();
                    }
                    dt.Rows.Add(dr);
                }
            }

            //Excel xlsx
            if (fileExt.Equals(".xlsx"))
            {
                XSSFWorkbook xssfworkbook;
                using (FileStream file = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                {
                    xssfworkbook = new XSSFWorkbook(file);
                }
                ISheet sheet = xssfworkbook.GetSheetAt(0);

                //Header row
                IRow headerRow = sheet.GetRow(1);
                int cellCount = headerRow.LastCellNum;
                for (int j = 0; j < cellCount; j++)
                {
                    ICell cell = headerRow.GetCell(j);
                    dt.Columns.Add(null != cell ? cell.ToString() : string.Empty);
                }

                //Content row
                for (int i = (sheet.FirstRowNum + 2); i <= sheet.LastRowNum; i++)
                {
                    IRow irow = sheet.GetRow(i);
                    DataRow dr = dt.NewRow();
                    if (null == irow)
                    {
                        break;
                    }
                    // FirstCellNum is -1 for a row with no cells, so Max clamps the start to
                    // column 0.
                    for (int j = System.Math.Max((short)0, irow.FirstCellNum); j < cellCount; j++)
                    {
                        if (null != irow.GetCell(j))
                            dr[j] = irow.GetCell(j).ToString();
                    }
                    dt.Rows.Add(dr);
                }
            }
            // Any other extension matches neither branch and yields an empty table.
            return dt;
        }
    }
}
