/*
 * Lets the user pick a view-independent schedule from a Revit document, choose and order the
 * fields to keep, then preview them in a table or write them to a protected .xls or .xlsx sheet.
 * Choosing a schedule fills both field lists and sets the shared state (selected schedule,
 * file-safe name, field order) that Preview and Export read, so a schedule must be chosen first.
 * Both actions export the schedule to a tab-separated text file in a temp folder beside the
 * assembly, overwrite its header line with "Name[Heading]" labels, parse it into a DataTable and
 * drop the columns not in the user's list. Export works from a temporary itemized copy inside a
 * transaction that is rolled back, adds a hidden ElementGUID column, and leaves cells editable
 * only where the matching parameter on the schedule's first element is writable.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using NPOI.SS.Util;
using NPOI.HSSF.UserModel;
using NPOI.XSSF.UserModel;
using NPOI.SS.UserModel;

namespace ScheduleExporter.Forms
{
    public partial class frmScheduleExport : System.Windows.Forms.Form
    {
        /// <summary>
        /// Revit document passed to the constructor; every collector, element lookup and
        /// transaction in this form runs against it.
        /// </summary>
        private Document doc = null;
        /// <summary>
        /// Null until a schedule is chosen in the combo box; Preview and Export check it and show
        /// an error while it is still null.
        /// </summary>
        private ViewSchedule selectedSchedule = null;
        /// <summary>
        /// Schedule name with characters that are invalid in file names replaced by '_'; used for
        /// the temp text file names, the default save name, the sheet name and the title cell.
        /// </summary>
        private string selectedScheduleName = string.Empty;
        /// <summary>
        /// Field labels in the schedule's own field order. They are kept apart from the list boxes
        /// because the available list is sorted and the user list can be reordered, while the
        /// rewritten header line must follow the export's column order.
        /// </summary>
        private List<string> fieldsOrderedList = new List<string>();

        /// <summary>
        /// InitializeComponent must run before anything touches the controls; the document is only
        /// read later, on Load and on user actions.
        /// </summary>
        public frmScheduleExport(Document _doc)
        {
            InitializeComponent();
            doc = _doc;
        }

        /// <summary>
        /// Runs once when the form is shown, before any selection is possible. Path.Combine with
        /// one argument returns it unchanged, so the folder is the assembly directory plus
        /// "\Resources\tmp".
        /// </summary>
        private void frmScheduleExport_Load(object sender, EventArgs e)
        {
            //Prepare the folder
            if (!Directory.Exists(Path.Combine(Path.GetDirectoryName(typeof(Ribbon).Assembly.Location)) + "\\Resources\\tmp"))
            {
                // First run: the folder does not exist yet, so it is created empty.
                Directory.CreateDirectory(Path.Combine(Path.GetDirectoryName(typeof(Ribbon).Assembly.Location)) + "\\Resources\\tmp");
            }
            else
            {
                // Otherwise every file left in the folder is deleted, so the File.Exists checks in
                // Preview and Export only find files written during this form's lifetime.
                // Subfolders are left alone.
                DirectoryInfo di = new DirectoryInfo(Path.Combine(Path.GetDirectoryName(typeof(Ribbon).Assembly.Location)) + "\\Resources\\tmp");
                foreach (FileInfo file in di.GetFiles())
                    file.Delete();
            }

            //Get Schedules from the document
            FilteredElementCollector collector = new FilteredElementCollector(doc).OfClass(typeof(ViewSchedule)).WhereElementIsViewIndependent();
            // Only names are stored; the ViewSchedule is found again by name when one is chosen.
            // The combo box is sorted, so names show alphabetically rather than in collector
            // order.
            foreach (ViewSchedule schedule in collector)
                c_cbSchedules.Items.Add(schedule.Name);
        }

        /// <summary>
        /// Resets all field state first, so switching schedules never mixes fields from two
        /// schedules, including fields already moved to the user list.
        /// </summary>
        private void c_cbSchedules_SelectedIndexChanged(object sender, EventArgs e)
        {
            fieldsOrderedList.Clear();
            c_lbScheduleHeaders.Items.Clear();
            c_lbUserScheduleHeaders.Items.Clear();

            //Get the selected schedule from document
            FilteredElementCollector collector = new FilteredElementCollector(doc).OfClass(typeof(ViewSchedule)).WhereElementIsViewIndependent();
            foreach (ViewSchedule schedule in collector)
            {
                // Matches the combo text by exact name and stops at the first hit; if two
                // schedules shared a name, only the first one the collector returns could be
                // reached.
                if (schedule.Name == c_cbSchedules.Text)
                {
                    selectedSchedule = doc.GetElement(schedule.Id) as ViewSchedule;
                    break;
                }
            }

            //Prepare the name for converted file
            char[] invalidFileNameChars = Path.GetInvalidFileNameChars();
            // For example "Doors: Level 1" becomes "Doors_ Level 1", because ':' is in the invalid
            // set on Windows.
            selectedScheduleName = selectedSchedule.Name;
            foreach (char c in invalidFileNameChars)
                selectedScheduleName = selectedScheduleName.Replace(c, '_');

            //Get schedule headers
            ScheduleDefinition definition = selectedSchedule.Definition;
            int fieldCount = definition.GetFieldCount();
            for (int i = 0; i < fieldCount; i++)
            {
                ScheduleField field = definition.GetField(i);
                // Each label is the parameter name followed by the column heading in brackets:
                // name "Mark" with heading "Door No" gives "Mark[Door No]". The same string goes
                // into the ordered list and the available list box; later the part before '['
                // serves as the parameter name for lookups.
                fieldsOrderedList.Add(field.GetName() + "[" + field.ColumnHeading + "]");
                c_lbScheduleHeaders.Items.Add(field.GetName() + "[" + field.ColumnHeading + "]");
            }
        }

        /// <summary>
        /// Walks from the last index down so RemoveAt never shifts an item not yet visited. The
        /// source list is sorted and read backwards, so fields land in the unsorted user list in
        /// reverse alphabetical order until moved with the up and down buttons.
        /// </summary>
        private void c_btnMoveAll_Click(object sender, EventArgs e)
        {
            c_lbScheduleHeaders.BeginUpdate();
            try
            {
                for (var i = c_lbScheduleHeaders.Items.Count - 1; i >= 0; i--)
                {
                    c_lbUserScheduleHeaders.Items.Add(c_lbScheduleHeaders.Items[i]);
                    c_lbScheduleHeaders.Items.RemoveAt(i);
                }
            }
            finally
            {
                c_lbScheduleHeaders.EndUpdate();
            }
        }

        /// <summary>
        /// Same backwards walk in the other direction; the available list is sorted, so returned
        /// fields fall back into alphabetical order whatever order they had.
        /// </summary>
        private void c_btnRemoveAll_Click(object sender, EventArgs e)
        {
            c_lbUserScheduleHeaders.BeginUpdate();
            try
            {
                for (var i = c_lbUserScheduleHeaders.Items.Count - 1; i >= 0; i--)
                {
                    c_lbScheduleHeaders.Items.Add(c_lbUserScheduleHeaders.Items[i]);
                    c_lbUserScheduleHeaders.Items.RemoveAt(i);
                }
            }
            finally
            {
                c_lbUserScheduleHeaders.EndUpdate();
            }
        }

        /// <summary>
        /// SelectedItems shrinks as each item is removed, so counting down keeps index i on a
        /// selection still present. Items are removed by value, not by index.
        /// </summary>
        private void c_btnMoveSelected_Click(object sender, EventArgs e)
        {
            c_lbScheduleHeaders.BeginUpdate();
            try
            {
                for (var i = c_lbScheduleHeaders.SelectedItems.Count - 1; i >= 0; i--)
                {
                    c_lbUserScheduleHeaders.Items.Add(c_lbScheduleHeaders.SelectedItems[i]);
                    c_lbScheduleHeaders.Items.Remove(c_lbScheduleHeaders.SelectedItems[i]);
                }
            }
            finally
            {
                c_lbScheduleHeaders.EndUpdate();
            }
        }

        /// <summary>
        /// Mirror of the add step; items returned to the sorted available list are re-sorted there.
        /// </summary>
        private void c_btnRemoveSelected_Click(object sender, EventArgs e)
        {
            c_lbUserScheduleHeaders.BeginUpdate();
            try
            {
                for (var i = c_lbUserScheduleHeaders.SelectedItems.Count - 1; i >= 0; i--)
                {
                    c_lbScheduleHeaders.Items.Add(c_lbUserScheduleHeaders.SelectedItems[i]);
                    c_lbUserScheduleHeaders.Items.Remove(c_lbUserScheduleHeaders.SelectedItems[i]);
                }
            }
            finally
            {
                c_lbUserScheduleHeaders.EndUpdate();
            }
        }

        private void c_btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Reuses the schedule's text export if it already exists in the temp folder, so the file
        /// is written once per schedule while the form is open.
        /// </summary>
        private void c_btnPreview_Click(object sender, EventArgs e)
        {
            if (null != selectedSchedule)
            {
                string tempFolderDir = Path.Combine(Path.GetDirectoryName(typeof(Ribbon).Assembly.Location)) + "\\Resources\\tmp";
                // The header rewrite only happens right after a fresh export; a cached file
                // already carries the rewritten header.
                if (!File.Exists(tempFolderDir + "\\" + selectedScheduleName + ".txt"))
                {
                    selectedSchedule.Export(tempFolderDir, selectedScheduleName + ".txt", new ViewScheduleExportOptions());

                    //Correct current headers because of bug with special characters
                    string[] lines = File.ReadAllLines(tempFolderDir + "\\" + selectedScheduleName + ".txt");
                    string headerLine = string.Empty;
                    foreach (string field in fieldsOrderedList)
                        headerLine += "\"" + field + "\"\t";
                    // The second line (index 1) is replaced by each ordered label in quotes,
                    // joined by tabs: fields "Mark[Door No]" and "Width[W]" give "Mark[Door No]"
                    // and "Width[W]", each quoted, with one tab between. These are the same
                    // strings the list boxes hold, which the column filter below compares with the
                    // table's column names.
                    lines[1] = headerLine.TrimEnd('\t');
                    File.WriteAllLines(tempFolderDir + "\\" + selectedScheduleName + ".txt", lines);
                }

                //Parse data
                ScheduleDataParser parser = new ScheduleDataParser(tempFolderDir + "\\" + selectedScheduleName + ".txt");
                DataTable dt = parser.Table;

                // An empty user list shows an error instead of opening an empty preview.
                if (0 != c_lbUserScheduleHeaders.Items.Count)
                {
                    List<string> UserHeader = c_lbUserScheduleHeaders.Items.Cast<string>().ToList();
                    DataTable dtCopy = dt.Copy();
                    // Runs backwards over the original table's columns, so removing index i from
                    // the copy, which starts with the same layout, never shifts a column still to
                    // be checked. Kept columns stay in table order, not in user list order.
                    for (int i = dt.Columns.Count - 1; i >= 0; i--)
                    {
                        if (!UserHeader.Contains(dt.Columns[i].ColumnName))
                        {
                            dtCopy.Columns.RemoveAt(i);
                        }
                    }
                    frmTablePreview preview = new frmTablePreview(dtCopy, "Preview: " + selectedScheduleName);
                    preview.ShowDialog();
                }
                else
                    MessageBox.Show("Firstly select headers for columns!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            else
                MessageBox.Show("Firstly select schedule from the list!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }

        /// <summary>
        /// Export builds its data from a temporary copy of the schedule, then writes the sheet in
        /// the format given by the extension the user chooses.
        /// </summary>
        private void c_btnExport_Click(object sender, EventArgs e)
        {
            if (null != selectedSchedule)
            {
                string tempFolderDir = Path.Combine(Path.GetDirectoryName(typeof(Ribbon).Assembly.Location)) + "\\Resources\\tmp";
                ViewSchedule tempSchedule = null;
                int lineCount = 0;
                try
                {
                    // Everything done in this transaction is undone by the RollBack below: the
                    // itemized flag set on the chosen schedule and the temporary schedule created
                    // from it. Only the text file written to disk remains.
                    using (Transaction trans = new Transaction(doc, "CreationCopyOfSelectedSchedule"))
                    {
                        trans.Start();

                        // An itemized schedule lists each element on its own row instead of
                        // grouping them, which the per-row GUID column depends on.
                        if (!selectedSchedule.Definition.IsItemized)
                            selectedSchedule.Definition.IsItemized = true;

                        tempSchedule = RevitUtils.createTemporarySchedule(doc, selectedSchedule);

                        if (!File.Exists(tempFolderDir + "\\" + selectedScheduleName + "_tmp.txt"))
                        {
                            tempSchedule.Export(tempFolderDir, selectedScheduleName + "_tmp.txt", new ViewScheduleExportOptions());

                            //Correct current headers because of bug with special characters
                            string[] lines = File.ReadAllLines(tempFolderDir + "\\" + selectedScheduleName + "_tmp.txt");
                            // The header starts with ElementGUID, so the table's first column
                            // carries that name and the fields follow in schedule order.
                            string headerLine = "\"ElementGUID\"\t";
                            foreach (string field in fieldsOrderedList)
                            {
                                headerLine += "\"" + field + "\"\t";
                            }
                            lines[1] = headerLine.TrimEnd('\t');
                            File.WriteAllLines(tempFolderDir + "\\" + selectedScheduleName + "_tmp.txt", lines);
                            // More than two lines means at least one line follows the first line
                            // and the header; the count comes from the rewritten file or from the
                            // cached one.
                            lineCount = lines.Length;
                        }
                        else
                            lineCount = File.ReadAllLines(tempFolderDir + "\\" + selectedScheduleName + "_tmp.txt").Length;
                        // Rolled back after the export and before parsing; tempSchedule is only
                        // tested afterwards as a sign that creating the copy succeeded.
                        trans.RollBack();
                    }
                }
                catch { }
                // Any exception inside the try is swallowed and leaves tempSchedule null or
                // lineCount at 0, so it surfaces as the "Schedule can't be empty!" message.
                if (null != tempSchedule && lineCount > 2)
                {
                    ScheduleDataParser parser = new ScheduleDataParser(tempFolderDir + "\\" + selectedScheduleName + "_tmp.txt");
                    DataTable dt = parser.Table;
                    //Cut off empty rows
                    dt = dt.Rows.Cast<DataRow>().Where(row => !row.ItemArray.All(field =>
                                       field is System.DBNull || string.Compare((field as string).Trim(), string.Empty) == 0))
                                       .CopyToDataTable();

                    if (0 != c_lbUserScheduleHeaders.Items.Count)
                    {
                        // The default file name is the sanitized schedule name; the first filter
                        // entry makes .xlsx the default choice.
                        SaveFileDialog saveFileDialog = new SaveFileDialog();
                        saveFileDialog.FileName = selectedScheduleName;
                        saveFileDialog.InitialDirectory = "C:\\";
                        saveFileDialog.Title = "Save Excel file";
                        saveFileDialog.Filter = "Excel XLSX file (*.xlsx)|*.xlsx|Excel XLS file (*.xls)|*.xls";
                        saveFileDialog.RestoreDirectory = false;

                        if (saveFileDialog.ShowDialog() == DialogResult.OK)
                        {
                            // The branch is chosen by the lowercased extension, so "Doors.XLS"
                            // still takes the .xls path; any other extension writes nothing.
                            string extension = Path.GetExtension(saveFileDialog.FileName).ToLowerInvariant();
                            if (extension.Equals(".xls"))
                            {
                                try
                                {
                                    List<string> UserHeader = c_lbUserScheduleHeaders.Items.Cast<string>().ToList();
                                    DataTable dtCopy = dt.Copy();
                                    // ElementGUID is added to the kept names so the filter keeps
                                    // that column; UserHeader now has one more entry than the user
                                    // list.
                                    UserHeader.Add("ElementGUID");
                                    for (int i = dt.Columns.Count - 1; i >= 0; i--)
                                    {
                                        if (!UserHeader.Contains(dt.Columns[i].ColumnName))
                                        {
                                            dtCopy.Columns.RemoveAt(i);
                                        }
                                    }

                                    //Reordering columns
                                    for (int i = 0; i < c_lbUserScheduleHeaders.Items.Count - 1; i++)
                                        dtCopy.Columns[c_lbUserScheduleHeaders.Items[i].ToString()].SetOrdinal(i + 1);
                                    // The loop above puts user item i at ordinal i + 1, keeping
                                    // ordinal 0 for ElementGUID; the last user item needs no move
                                    // because it is the only column left behind the others. With
                                    // columns GUID, A, B, C and user order C, A, B: C goes to 1, A
                                    // to 2, B is already last, giving GUID, C, A, B; this line
                                    // then moves GUID to the end: C, A, B, GUID.
                                    dtCopy.Columns[0].SetOrdinal(dtCopy.Columns.Count - 1);

                                    IWorkbook workbook;
                                    ISheet sheet;

                                    // HSSF writes the binary .xls format.
                                    workbook = new HSSFWorkbook();

                                    // CreateSafeSheetName replaces characters Excel forbids in
                                    // sheet names and shortens names longer than 31 characters.
                                    sheet = workbook.CreateSheet(WorkbookUtil.CreateSafeSheetName(selectedScheduleName));

                                    // Row 0 holds the merged title, row 1 the column labels, and
                                    // data starts at row 2.
                                    IRow headerRow = sheet.CreateRow(0);
                                    IRow dataHeadersRow = sheet.CreateRow(1);

                                    HSSFFont headerFont = (HSSFFont)workbook.CreateFont();
                                    headerFont.Boldweight = (short)FontBoldWeight.Bold;
                                    headerFont.FontHeightInPoints = 18;

                                    HSSFCellStyle headerCellStyle = (HSSFCellStyle)workbook.CreateCellStyle();
                                    headerCellStyle.SetFont(headerFont);
                                    headerCellStyle.BorderBottom = NPOI.SS.UserModel.BorderStyle.Medium;
                                    headerCellStyle.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;

                                    ICell headerCell = headerRow.CreateCell(0);
                                    headerCell.SetCellValue(selectedScheduleName);
                                    headerCell.CellStyle = headerCellStyle;

                                    HSSFCellStyle dataHeaderStyle = (HSSFCellStyle)workbook.CreateCellStyle();

                                    List<string> exportHeaders = new List<string>();

                                    int columnNum = 0;
                                    foreach (DataColumn column in dtCopy.Columns)
                                    {
                                        ICell dataHeaderCell = dataHeadersRow.CreateCell(columnNum);
                                        dataHeaderCell.SetCellValue(column.ColumnName);
                                        dataHeaderCell.CellStyle = dataHeaderStyle;

                                        // AutoSizeColumn measures only the cells present now, the
                                        // title and label rows, because the data rows are created
                                        // later.
                                        sheet.AutoSizeColumn(columnNum);

                                        // Text before the first '[' is the parameter name:
                                        // "Mark[Door No]" gives "Mark", and "ElementGUID" has no
                                        // bracket and stays whole. The list gets one entry per
                                        // output column, in column order.
                                        exportHeaders.Add(column.ColumnName.Split('[')[0]);
                                        columnNum++;
                                    }

                                    // LastCellNum is one past the last cell index, so with 4
                                    // columns the title is merged across columns 0 to 3 of row 0.
                                    CellRangeAddress region = new CellRangeAddress(0, 0, 0, sheet.GetRow(1).LastCellNum - 1);
                                    sheet.AddMergedRegion(region);
                                    // Once the sheet is protected, cells whose style is locked
                                    // cannot be edited; only cells given exportCellStyle, whose
                                    // IsLocked is false, stay editable.
                                    sheet.ProtectSheet("<SHEET_PROTECTION_PASSWORD>");

                                    HSSFCellStyle exportCellStyle = (HSSFCellStyle)workbook.CreateCellStyle();
                                    exportCellStyle.IsLocked = false;

                                    // A fresh style keeps the default locked flag, so it marks the
                                    // read-only cells.
                                    HSSFCellStyle lockedCellStyle = (HSSFCellStyle)workbook.CreateCellStyle();

                                    //Create locked and unlocked columns
                                    FilteredElementCollector collector = new FilteredElementCollector(selectedSchedule.Document, selectedSchedule.Id).WhereElementIsNotElementType();
                                    // The collector scoped to the schedule view's id returns the
                                    // elements shown in that view; only the first one decides
                                    // which columns are writable.
                                    List<ElementId> ids = collector.ToElementIds().ToList();
                                    List<bool> isHeaderReadOnly = new List<bool>();

                                    Element tempElement = doc.GetElement(ids[0]);
                                    foreach (string header in exportHeaders)
                                    {
                                        // A parameter missing on that element, such as ElementGUID
                                        // unless the element has a parameter of that name, counts
                                        // as read-only, so its column stays locked.
                                        Autodesk.Revit.DB.Parameter param = tempElement.LookupParameter(header);
                                        if (null != param)
                                            isHeaderReadOnly.Add(param.IsReadOnly);
                                        else
                                            isHeaderReadOnly.Add(true);
                                    }

                                    int rowNum = 2;
                                    for (int i = 0; i < dtCopy.Rows.Count; i++)
                                    {
                                        IRow row = sheet.CreateRow(rowNum);
                                        for (int j = 0; j < dtCopy.Columns.Count; j++)
                                        {
                                            // Every value is written as text through ToString, so
                                            // numbers become strings and DBNull becomes an empty
                                            // cell; column j takes flag j because the flags follow
                                            // column order.
                                            string value = dtCopy.Rows[i][j].ToString();
                                            ICell cell = row.CreateCell(j);
                                            cell.SetCellValue(value);
                                            if (!isHeaderReadOnly[j])
                                                cell.CellStyle = exportCellStyle;
                                            else
                                                cell.CellStyle = lockedCellStyle;
                                        }
                                        rowNum++;
                                    }
                                    //Guid is needed for update process
                                    sheet.SetColumnHidden(UserHeader.Count - 1, true);

                                    // UserHeader.Count - 1 equals the number of user fields, which
                                    // is the index of ElementGUID after it was moved last, so the
                                    // line above hides just that column. FileMode.Create replaces
                                    // any existing file at the chosen path.
                                    using (FileStream stream = new FileStream(saveFileDialog.FileName, FileMode.Create, FileAccess.Write))
                                    {
                                        workbook.Write(stream);
                                    }

                                    // Opens Explorer with the saved file highlighted.
                                    System.Diagnostics.Process.Start("explorer.exe", "/select, \"" + saveFileDialog.FileName + "\"");
                                }
                                catch
                                {
                                    // Any exception while building or writing this workbook ends
                                    // here with a single message.
                                    MessageBox.Show("Can't create file!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                }
                            }

                            // Same steps as the .xls branch with XSSF types for the .xlsx format;
                            // the differences are the cast to XSSFSheet and the unlock calls after
                            // protecting.
                            if (extension.Equals(".xlsx"))
                            {
                                try
                                {
                                    List<string> UserHeader = c_lbUserScheduleHeaders.Items.Cast<string>().ToList();
                                    DataTable dtCopy = dt.Copy();
                                    UserHeader.Add("ElementGUID");
                                    for (int i = dt.Columns.Count - 1; i >= 0; i--)
                                    {
                                        if (!UserHeader.Contains(dt.Columns[i].ColumnName))
                                        {
                                            dtCopy.Columns.RemoveAt(i);
                                        }
                                    }

                                    //Reordering columns
                                    for (int i = 0; i < c_lbUserScheduleHeaders.Items.Count - 1; i++)
                                        dtCopy.Columns[c_lbUserScheduleHeaders.Items[i].ToString()].SetOrdinal(i + 1);
                                    dtCopy.Columns[0].SetOrdinal(dtCopy.Columns.Count - 1);

                                    IWorkbook workbook;
                                    ISheet sheet;

                                    workbook = new XSSFWorkbook();

                                    sheet = workbook.CreateSheet(WorkbookUtil.CreateSafeSheetName(selectedScheduleName));

                                    IRow headerRow = sheet.CreateRow(0);
                                    IRow dataHeadersRow = sheet.CreateRow(1);

                                    XSSFFont headerFont = (XSSFFont)workbook.CreateFont();
                                    headerFont.Boldweight = (short)FontBoldWeight.Bold;
                                    headerFont.FontHeightInPoints = 18;

                                    XSSFCellStyle headerCellStyle = (XSSFCellStyle)workbook.CreateCellStyle();
                                    headerCellStyle.SetFont(headerFont);
                                    headerCellStyle.BorderBottom = NPOI.SS.UserModel.BorderStyle.Medium;
                                    headerCellStyle.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;

                                    ICell headerCell = headerRow.CreateCell(0);
                                    headerCell.SetCellValue(selectedScheduleName);
                                    headerCell.CellStyle = headerCellStyle;

                                    XSSFCellStyle dataHeaderStyle = (XSSFCellStyle)workbook.CreateCellStyle();

                                    List<string> exportHeaders = new List<string>();

                                    int columnNum = 0;
                                    foreach (DataColumn column in dtCopy.Columns)
                                    {
                                        ICell dataHeaderCell = dataHeadersRow.CreateCell(columnNum);
                                        dataHeaderCell.SetCellValue(column.ColumnName);
                                        dataHeaderCell.CellStyle = dataHeaderStyle;

                                        sheet.AutoSizeColumn(columnNum);

                                        exportHeaders.Add(column.ColumnName.Split('[')[0]);
                                        columnNum++;
                                    }

                                    CellRangeAddress region = new CellRangeAddress(0, 0, 0, sheet.GetRow(1).LastCellNum - 1);
                                    sheet.AddMergedRegion(region);
                                    XSSFSheet xssfSheet = (XSSFSheet)sheet;
                                    xssfSheet.ProtectSheet("<SHEET_PROTECTION_PASSWORD>");
                                    // These calls allow column, row and cell formatting while the
                                    // sheet is protected, which the .xls branch does not set;
                                    // editing is still decided per cell by the locked flag of its
                                    // style.
                                    xssfSheet.UnlockFormatColumns();
                                    xssfSheet.UnlockFormatRows();
                                    xssfSheet.UnlockFormatCells();

                                    XSSFCellStyle exportCellStyle = (XSSFCellStyle)workbook.CreateCellStyle();
                                    exportCellStyle.IsLocked = false;

                                    XSSFCellStyle lockedCellStyle = (XSSFCellStyle)workbook.CreateCellStyle();

                                    FilteredElementCollector collector = new FilteredElementCollector(selectedSchedule.Document, selectedSchedule.Id).WhereElementIsNotElementType();
                                    List<ElementId> ids = collector.ToElementIds().ToList();
                                    List<bool> isHeaderReadOnly = new List<bool>();

                                    //Create locked and unlocked columns
                                    Element tempElement = doc.GetElement(ids[0]);
                                    foreach (string header in exportHeaders)
                                    {
                                        Autodesk.Revit.DB.Parameter param = tempElement.LookupParameter(header);
                                        if (null != param)
                                            isHeaderReadOnly.Add(param.IsReadOnly);
                                        else
                                            isHeaderReadOnly.Add(true);
                                    }

                                    int rowNum = 2;
                                    for (int i = 0; i < dtCopy.Rows.Count; i++)
                                    {
                                        IRow row = sheet.CreateRow(rowNum);
                                        for (int j = 0; j < dtCopy.Columns.Count; j++)
                                        {
                                            string value = dtCopy.Rows[i][j].ToString();
                                            ICell cell = row.CreateCell(j);
                                            cell.SetCellValue(value);
                                            if (!isHeaderReadOnly[j])
                                                cell.CellStyle = exportCellStyle;
                                            else
                                                cell.CellStyle = lockedCellStyle;
                                        }
                                        rowNum++;
                                    }
                                    //Guid is needed for update process
                                    sheet.SetColumnHidden(UserHeader.Count - 1, true);

                                    using (FileStream stream = new FileStream(saveFileDialog.FileName, FileMode.Create, FileAccess.Write))
                                    {
                                        workbook.Write(stream);
                                    }

                                    System.Diagnostics.Process.Start("explorer.exe", "/select, \"" + saveFileDialog.FileName + "\"");
                                }
                                catch
                                {
                                    MessageBox.Show("Can't create file!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                }
                            }
                        }
                    }
                    else
                        MessageBox.Show("Firstly select headers for columns!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else
                    MessageBox.Show("Schedule can't be empty!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            else
                MessageBox.Show("Firstly select schedule from the list!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }

        /// <summary>
        /// Shared by the up and down buttons with -1 and +1; it acts only on the user list's
        /// SelectedItem, which in this multi-select list is the first selected item.
        /// </summary>
        public void MoveItem(int direction)
        {
            // Checking selected item
            if (c_lbUserScheduleHeaders.SelectedItem == null || c_lbUserScheduleHeaders.SelectedIndex < 0)
                return; // No selected item - nothing to do

            // Calculate new index using move direction
            int newIndex = c_lbUserScheduleHeaders.SelectedIndex + direction;

            // Checking bounds of the range
            if (newIndex < 0 || newIndex >= c_lbUserScheduleHeaders.Items.Count)
                return; // Index out of range - nothing to do

            // With three items and the last one selected, +1 gives index 3, which the bounds check
            // above rejects. The item is held before removal because SelectedItem no longer refers
            // to it afterwards; moving index 1 down in a, b, c removes b, leaving a, c, then
            // inserts it at 2, giving a, c, b.
            object selected = c_lbUserScheduleHeaders.SelectedItem;

            // Removing removable element
            c_lbUserScheduleHeaders.Items.Remove(selected);
            // Insert it in new position
            c_lbUserScheduleHeaders.Items.Insert(newIndex, selected);
            // Restore selection
            c_lbUserScheduleHeaders.SetSelected(newIndex, true);
        }

        /// <summary>
        /// Moves the first selected user field one place toward the top.
        /// </summary>
        private void c_btnMoveUp_Click(object sender, EventArgs e)
        {
            MoveItem(-1);
        }

        /// <summary>
        /// Moves the first selected user field one place toward the bottom.
        /// </summary>
        private void c_btnMoveDown_Click(object sender, EventArgs e)
        {
            MoveItem(1);
        }
    }
}
