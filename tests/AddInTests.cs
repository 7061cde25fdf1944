using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Xunit;

namespace ScheduleExporter.Tests
{
    public class AddInTests
    {
        private static List<PushButton> StartAddIn()
        {
            UIControlledApplication application = new UIControlledApplication();
            Assert.Equal(Result.Succeeded, new Ribbon().OnStartup(application));
            return application.GetRibbonPanels().SelectMany(p => p.GetItems()).Cast<PushButton>().ToList();
        }

        [Fact]
        public void Startup_puts_the_export_and_import_commands_on_a_ribbon_panel()
        {
            List<PushButton> buttons = StartAddIn();
            // Order matters: export first, then import, as OnStartup adds them.
            Assert.Equal(new[] { "ScheduleExporter.Btns.btnScheduleExporter", "ScheduleExporter.Btns.btnScheduleImporter" }, buttons.Select(b => b.ClassName));
            foreach (PushButton button in buttons)
                Assert.True(typeof(IExternalCommand).IsAssignableFrom(Assembly.LoadFrom(button.AssemblyName).GetType(button.ClassName)));
        }

        [Fact]
        public void Both_commands_fail_without_a_licence()
        {
            Document doc = Model.Build(out ViewSchedule doors);
            ExternalCommandData commandData = new ExternalCommandData(new UIApplication(new UIDocument(doc) { ActiveView = doors }));
            foreach (PushButton button in StartAddIn())
            {
                IExternalCommand command = (IExternalCommand)Assembly.LoadFrom(button.AssemblyName).CreateInstance(button.ClassName);
                string message = string.Empty;
                // Relies on there being no ScheduleExporter.lic beside the add-in, in which case
                // Crypto.Licensing returns false.
                Assert.Equal(Result.Failed, command.Execute(commandData, ref message, new ElementSet()));
            }
        }

        [Fact]
        public void Parser_skips_the_title_unquotes_fields_and_keeps_blank_lines()
        {
            string path = Path.GetTempFileName();
            // Traced through the parser: "D1" and "36"" lose their outer quotes, leaving D1 and
            // 36"; the empty line splits into one empty field, so its row has an empty Mark and
            // DBNull for the missing Width; "" has length 2 and unquotes to an empty string.
            File.WriteAllLines(path, new[] { "\"Doors\"", "\"Mark\"\t\"Width\"", "\"D1\"\t\"36\"\"", "", "\"D2\"\t\"\"" });
            DataTable table = new ScheduleDataParser(path).Table;
            Assert.Equal(new[] { "Mark", "Width" }, table.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Equal(3, table.Rows.Count);
            Assert.Equal(new object[] { "D1", "36\"" }, table.Rows[0].ItemArray);
            Assert.Equal(new object[] { string.Empty, DBNull.Value }, table.Rows[1].ItemArray);
            Assert.Equal(new object[] { "D2", string.Empty }, table.Rows[2].ItemArray);
        }

        [Fact]
        public void Temporary_schedule_exports_unique_ids_first_and_is_gone_after_rollback()
        {
            Document doc = Model.Build(out ViewSchedule doors);
            string file = Guid.NewGuid() + ".txt";
            using (Transaction trans = new Transaction(doc, "test"))
            {
                trans.Start();
                RevitUtils.createTemporarySchedule(doc, doors).Export(Path.GetTempPath(), file, new ViewScheduleExportOptions());
                // RollBack undoes the logged steps in reverse, removing the copy and the
                // ElementGUID parameters with their values, while the file exported before it
                // stays; Dispose then finds no open transaction and does nothing.
                trans.RollBack();
            }
            string[] lines = File.ReadAllLines(Path.Combine(Path.GetTempPath(), file));
            IList<Element> elements = new FilteredElementCollector(doc, doors.Id).ToElements();
            Assert.Equal("\"ElementGUID\"\t\"MARK\"\t\"COMMENTS\"\t\"FAMILY\"", lines[1]);
            Assert.Equal(elements.Select(e => "\"" + e.UniqueId + "\"\t\"" + e.LookupParameter("Mark").AsString() + "\""),
                lines.Skip(2).Select(l => string.Join("\t", l.Split('\t').Take(2))));
            // Only ViewSchedule elements are counted, so the rolled-back copy must no longer be
            // among them.
            Assert.Equal(2, new FilteredElementCollector(doc).OfClass(typeof(ViewSchedule)).Count());
            Assert.All(elements, e => Assert.Null(e.LookupParameter("ElementGUID")));
        }
    }
}
