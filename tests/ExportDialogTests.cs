/*
 * Tests the export dialog frmScheduleExport with xUnit: each test gets a fresh model from
 * Model.Build and a new form, which is disposed afterwards. Controls are reached by name, and
 * picks and list moves go through the ListBox and Button APIs. Any click that may open a window
 * goes through Click, whose timer answers windows while the click's ShowDialog blocks. Export
 * makes a two-column choice and saves it through the dialog; the export and import tests read the
 * file back with NPOI and check the model afterwards.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using NPOI.SS.UserModel;
using ScheduleExporter.Forms;
using Xunit;

namespace ScheduleExporter.Tests
{
    /// <summary>
    /// Drives the export dialog as a user does, shown under Xvfb: modal windows are answered from
    /// a timer started before the click.
    /// </summary>
    public class ExportDialogTests : IDisposable
    {
        private readonly Document doc;
        private readonly ViewSchedule doors;
        private readonly frmScheduleExport form;

        public ExportDialogTests()
        {
            doc = Model.Build(out doors);
            form = new frmScheduleExport(doc);
        }

        public void Dispose() => form.Dispose();

        /// <summary>
        /// Looks only among the form's direct children, so a control nested in a container is not
        /// found by name.
        /// </summary>
        private T Find<T>(string name) where T : Control => (T)form.Controls[name];

        private string[] Items(string listBox) => Find<ListBox>(listBox).Items.Cast<string>().ToArray();

        private List<Element> Doors() => new FilteredElementCollector(doc, doors.Id).ToElements().ToList();

        private void Pick(string schedule)
        {
            // Show comes first: the form's Load handler, which fills the schedule list, runs on
            // the first Show.
            form.Show();
            Find<ComboBox>("c_cbSchedules").SelectedItem = schedule;
        }

        /// <summary>Clicks a button; each modal window it opens goes to the next answer.</summary>
        private void Click(string button, params Action<Form>[] answers)
        {
            Queue<Action<Form>> queue = new Queue<Action<Form>>(answers);
            List<string> unexpected = new List<string>();
            Form answered = null;
            // A Windows Forms timer ticks on the UI thread; the modal window's own message loop
            // keeps dispatching its ticks while PerformClick is blocked inside it.
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    // The last open modal form is the newest; answered stops the same window being
                    // handled again on later ticks while it closes.
                    Form modal = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
                    if (modal == null || modal == answered)
                        return;
                    answered = modal;
                    if (queue.Count > 0)
                        queue.Dequeue()(modal);
                    else
                    {
                        // A window with no answer left is closed and its text recorded, so the
                        // click returns and the test fails with that text instead of hanging.
                        unexpected.Add(CloseMessage(modal));
                        modal.Close();
                    }
                };
                timer.Start();
                Find<Button>(button).PerformClick();
            }
            Assert.Empty(unexpected);
            // Both must end empty: no unexpected windows, and every given answer used.
            Assert.Empty(queue);
        }

        private static string CloseMessage(Form box)
        {
            // Takes the box's non-public msgbox_text field when its type has one, else the window
            // caption.
            FieldInfo text = box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            box.Close();
            return (string)text?.GetValue(box) ?? box.Text;
        }

        private string Message(string button)
        {
            string shown = null;
            // Expects exactly one window and returns its text.
            Click(button, box => shown = CloseMessage(box));
            return shown;
        }

        /// <summary>Chooses Family then Mark, and exports them through the save dialog.</summary>
        private string Export(string extension)
        {
            Pick(doors.Name);
            ListBox left = Find<ListBox>("c_lbScheduleHeaders");
            left.SetSelected(1, true);
            left.SetSelected(2, true);
            Find<Button>("c_btnMoveSelected").PerformClick();
            // Moving indices 1 and 2 (Family, Mark) gives the right list Mark then Family;
            // selecting index 1 and moving it up gives Family then Mark.
            Find<ListBox>("c_lbUserScheduleHeaders").SetSelected(1, true);
            Find<Button>("c_btnMoveUp").PerformClick();
            Assert.Equal(new[] { "Family[FAMILY]", "Mark[MARK]" }, Items("c_lbUserScheduleHeaders"));

            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + extension);
            Click("c_btnExport", dialog =>
            {
                // The save dialog's file name box is its only drop-down-style combo box; the full
                // path is typed there and Save pressed.
                dialog.Controls.OfType<ComboBox>().Single(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                dialog.Controls.OfType<Button>().Single(b => b.Text == "Save").PerformClick();
            });
            return file;
        }

        private static IWorkbook Open(string file)
        {
            // WorkbookFactory tells from the content whether the file is .xls or .xlsx.
            using (FileStream stream = File.OpenRead(file))
                return WorkbookFactory.Create(stream);
        }

        [Fact]
        public void Load_empties_the_temp_folder_and_lists_the_schedules()
        {
            // The stale file is written before Show so the test sees the Load handler clear the
            // Resources/tmp folder beside the add-in.
            string tmp = Path.Combine(Path.GetDirectoryName(typeof(Ribbon).Assembly.Location), "Resources", "tmp");
            Directory.CreateDirectory(tmp);
            File.WriteAllText(Path.Combine(tmp, "old.txt"), "old");
            form.Show();
            Assert.Empty(Directory.GetFiles(tmp));
            Assert.Equal(new[] { "Doors/All", "Walls" }, Find<ComboBox>("c_cbSchedules").Items.Cast<string>());
        }

        [Fact]
        public void Picking_a_schedule_lists_its_fields_as_name_and_heading()
        {
            Pick("Doors/All");
            // Items show as name[heading], in alphabetical order for these fields.
            Assert.Equal(new[] { "Comments[COMMENTS]", "Family[FAMILY]", "Mark[MARK]" }, Items("c_lbScheduleHeaders"));
            Assert.Empty(Items("c_lbUserScheduleHeaders"));
        }

        [Fact]
        public void Buttons_move_fields_between_the_lists_and_reorder_them()
        {
            Pick("Doors/All");
            ListBox left = Find<ListBox>("c_lbScheduleHeaders");
            ListBox right = Find<ListBox>("c_lbUserScheduleHeaders");
            left.SetSelected(0, true);
            left.SetSelected(2, true);
            // With no answers given, any window the click opens fails the test; selected items
            // arrive as Mark then Comments, not in list order.
            Click("c_btnMoveSelected");
            Assert.Equal(new[] { "Mark[MARK]", "Comments[COMMENTS]" }, Items("c_lbUserScheduleHeaders"));
            Assert.Equal(new[] { "Family[FAMILY]" }, Items("c_lbScheduleHeaders"));

            Click("c_btnMoveAll");
            Assert.Empty(Items("c_lbScheduleHeaders"));
            right.ClearSelected();
            // After MoveAll the right list is Mark, Comments, Family; Family at index 2 moves up
            // twice to the top, and the third MoveUp leaves the order unchanged and shows no
            // window.
            right.SetSelected(2, true);
            Click("c_btnMoveUp");
            Click("c_btnMoveUp");
            Click("c_btnMoveUp");
            Assert.Equal(new[] { "Family[FAMILY]", "Mark[MARK]", "Comments[COMMENTS]" }, Items("c_lbUserScheduleHeaders"));
            // MoveDown takes Family, still selected, from index 0 to 1.
            Click("c_btnMoveDown");
            Assert.Equal(new[] { "Mark[MARK]", "Family[FAMILY]", "Comments[COMMENTS]" }, Items("c_lbUserScheduleHeaders"));

            right.ClearSelected();
            right.SetSelected(2, true);
            // Index 2 is Comments after the MoveDown above.
            Click("c_btnRemoveSelected");
            Assert.Equal(new[] { "Mark[MARK]", "Family[FAMILY]" }, Items("c_lbUserScheduleHeaders"));
            Click("c_btnRemoveAll");
            Assert.Empty(Items("c_lbUserScheduleHeaders"));
            // RemoveAll returns every field to the left list in the same order as at first.
            Assert.Equal(new[] { "Comments[COMMENTS]", "Family[FAMILY]", "Mark[MARK]" }, Items("c_lbScheduleHeaders"));
        }

        [Fact]
        public void Preview_shows_the_chosen_columns_of_the_schedule()
        {
            Pick("Doors/All");
            ListBox left = Find<ListBox>("c_lbScheduleHeaders");
            left.SetSelected(1, true);
            left.SetSelected(2, true);
            Click("c_btnMoveSelected");
            DataTable shown = null;
            Click("c_btnPreview", preview =>
            {
                // The grid's DataSource is the DataTable handed to frmTablePreview, so the shown
                // columns and rows are read straight from it.
                shown = (DataTable)((DataGridView)preview.Controls["c_dgvTable"]).DataSource;
                preview.Close();
            });
            Assert.Equal(new[] { "Mark[MARK]", "Family[FAMILY]" }, shown.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            // Values come row by row in element order, Mark before Family as chosen.
            Assert.Equal(new object[] { "D1", "Single door", "D2", "Single door", "D3", "Single door" }, shown.Rows.Cast<DataRow>().SelectMany(r => r.ItemArray));
        }

        [Fact]
        public void Preview_and_export_want_a_schedule_with_elements_and_chosen_columns()
        {
            form.Show();
            // The checks run in this order: no schedule picked, then a schedule with no elements
            // (Walls here), then no columns chosen, which both buttons report.
            Assert.Equal("Firstly select schedule from the list!", Message("c_btnExport"));
            Pick("Walls");
            Assert.Equal("Schedule can't be empty!", Message("c_btnExport"));
            Pick("Doors/All");
            Assert.Equal("Firstly select headers for columns!", Message("c_btnPreview"));
            Assert.Equal("Firstly select headers for columns!", Message("c_btnExport"));
        }

        [Theory]
        [InlineData(".xlsx")]
        [InlineData(".xls")]
        public void Export_writes_a_protected_sheet_and_leaves_the_model_as_it_was(string extension)
        {
            string[] marks = Doors().Select(e => e.LookupParameter("Mark").AsString()).ToArray();
            // A slash and brackets in the name: the title cell shows the slash as an underscore
            // and keeps the brackets.
            doors.Name = "Doors/All [A]";
            ISheet sheet = Open(Export(extension)).GetSheetAt(0);
            Assert.Equal("Doors_All [A]", sheet.GetRow(0).GetCell(0).StringCellValue);
            // The chosen headings come in the user's order with ElementGUID appended last;
            // LastRowNum 4 covers title, headings and three doors in rows 0 to 4.
            Assert.Equal(new[] { "Family[FAMILY]", "Mark[MARK]", "ElementGUID" }, sheet.GetRow(1).Cells.Select(c => c.StringCellValue));
            Assert.Equal(4, sheet.LastRowNum);
            Assert.Equal(marks, Enumerable.Range(2, 3).Select(i => sheet.GetRow(i).GetCell(1).StringCellValue));
            // The GUID column is hidden and the sheet protected; in a door row only the Mark cell
            // is unlocked.
            Assert.True(sheet.IsColumnHidden(2));
            Assert.True(sheet.Protect);
            Assert.Equal(new[] { true, false, true }, sheet.GetRow(2).Cells.Select(c => c.CellStyle.IsLocked));

            // After export the model keeps its two schedules, its marks and no ElementGUID
            // parameter; the test expects IsItemized to read false on the doors schedule.
            Assert.Equal(2, new FilteredElementCollector(doc).OfClass(typeof(ViewSchedule)).Count());
            Assert.False(doors.Definition.IsItemized);
            Assert.Equal(marks, Doors().Select(e => e.LookupParameter("Mark").AsString()));
            Assert.All(Doors(), e => Assert.Null(e.LookupParameter("ElementGUID")));
        }

        [Theory]
        [InlineData(".xlsx")]
        [InlineData(".xls")]
        public void Import_reads_the_exported_sheet_with_an_edited_cell(string extension)
        {
            string file = Export(extension);
            IWorkbook workbook = Open(file);
            // Row 3 is the second door (row 0 title, row 1 headings) and cell 1 its Mark.
            workbook.GetSheetAt(0).GetRow(3).GetCell(1).SetCellValue("D2 edited");
            using (FileStream stream = File.Create(file))
                workbook.Write(stream);

            DataTable table = Import.ExcelToDataTable(file);
            Assert.Equal(new[] { "Family[FAMILY]", "Mark[MARK]", "ElementGUID" }, table.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            // The hidden column carries each door's UniqueId back, in element order.
            Assert.Equal(Doors().Select(e => e.UniqueId), table.Rows.Cast<DataRow>().Select(r => r["ElementGUID"]));
            Assert.Equal(new[] { "D1", "D2 edited", "D3" }, table.Rows.Cast<DataRow>().Select(r => r["Mark[MARK]"]));

            // Saved elsewhere: an upper-case extension, a label cell cleared, a row with no cells.
            workbook = Open(file);
            IRow labels = workbook.GetSheetAt(0).GetRow(1);
            // With the first heading cell removed, the test expects that column to be named
            // Column1.
            labels.RemoveCell(labels.GetCell(0));
            workbook.GetSheetAt(0).CreateRow(5);
            // The same workbook is written under the upper-case extension, e.g. .XLSX, which the
            // import has to read too.
            file = Path.ChangeExtension(file, extension.ToUpperInvariant());
            using (FileStream stream = File.Create(file))
                workbook.Write(stream);
            table = Import.ExcelToDataTable(file);
            Assert.Equal(new[] { "Column1", "Mark[MARK]", "ElementGUID" }, table.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            // Only the first three rows are checked, so what the empty row 5 becomes is left open.
            Assert.Equal(new[] { "D1", "D2 edited", "D3" }, table.Rows.Cast<DataRow>().Take(3).Select(r => r["Mark[MARK]"]));
        }
    }
}
