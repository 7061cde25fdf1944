// Stand-in for the CAD host's API: schedules that list the elements of one category and export
// them as tab-separated text. It is not the host; see README.md.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public enum ViewType { Undefined, FloorPlan, Schedule }

    public enum ViewDuplicateOption { Duplicate, WithDetailing, AsDependent }

    public class ViewScheduleExportOptions { }

    public class View : Element
    {
        internal View(Document document, ViewType viewType) : base(document, new ElementId(BuiltInCategory.OST_Schedules))
        {
            ViewType = viewType;
        }

        public ViewType ViewType { get; }
    }

    public class ViewSchedule : View
    {
        private ViewSchedule(Document document, ElementId categoryId) : base(document, ViewType.Schedule)
        {
            Definition = new ScheduleDefinition(this, categoryId);
        }

        public ScheduleDefinition Definition { get; }

        public static ViewSchedule CreateSchedule(Document document, ElementId categoryId) => new ViewSchedule(document, categoryId);

        public ElementId Duplicate(ViewDuplicateOption option)
        {
            // The option argument is ignored, and only fields, headings and IsItemized are copied;
            // Revit's Duplicate also carries over sorting, filters and formatting.
            ViewSchedule copy = new ViewSchedule(Document, Definition.CategoryId) { Name = Name + " Copy 1" };
            copy.Definition.fields.AddRange(Definition.fields.Select(f => new ScheduleField(f.GetName()) { ColumnHeading = f.ColumnHeading }));
            copy.Definition.isItemized = Definition.isItemized;
            return copy.Id;
        }

        /// <summary>
        /// Writes the title, the column headings and one line per element of the schedule's
        /// category; fields are tab-separated and text stands in double quotes.
        /// </summary>
        public bool Export(string folder, string name, ViewScheduleExportOptions options)
        {
            List<string> lines = new List<string> { Quote(Name), string.Join("\t", Definition.fields.Select(f => Quote(f.ColumnHeading))) };
            // Every element gets its own line whatever IsItemized says, and the options are
            // ignored; Revit's export of a schedule that is not itemized writes grouped rows.
            foreach (Element element in new FilteredElementCollector(Document, Id))
                lines.Add(string.Join("\t", Definition.fields.Select(f => Quote(element.LookupParameter(f.GetName())?.AsString() ?? string.Empty))));
            File.WriteAllLines(Path.Combine(folder, name), lines);
            return true;
        }

        private static string Quote(string text) => "\"" + text + "\"";
    }

    public class ScheduleDefinition
    {
        internal readonly List<ScheduleField> fields = new List<ScheduleField>();
        internal bool isItemized = true;
        private readonly ViewSchedule schedule;

        internal ScheduleDefinition(ViewSchedule schedule, ElementId categoryId)
        {
            this.schedule = schedule;
            CategoryId = categoryId;
        }

        public ElementId CategoryId { get; }

        public bool IsItemized
        {
            get => isItemized;
            set { bool old = isItemized; schedule.Document.Change(() => isItemized = value, () => isItemized = old); }
        }

        public int GetFieldCount() => fields.Count;
        public ScheduleField GetField(int index) => fields[index];

        /// <summary>The parameters that the elements of the schedule's category have.</summary>
        public IList<SchedulableField> GetSchedulableFields() =>
            new FilteredElementCollector(schedule.Document, schedule.Id).SelectMany(e => e.parameters).Select(p => p.name)
                .Distinct().Select(n => new SchedulableField(n)).ToList();

        public ScheduleField AddField(SchedulableField field) => InsertField(field, fields.Count);

        public ScheduleField InsertField(SchedulableField field, int index)
        {
            ScheduleField added = new ScheduleField(field.GetName(schedule.Document));
            fields.Insert(index, added);
            return added;
        }
    }

    public class SchedulableField
    {
        private readonly string name;
        internal SchedulableField(string name) { this.name = name; }
        public string GetName(Document document) => name;
    }

    public class ScheduleField
    {
        private readonly string name;
        internal ScheduleField(string name) { this.name = name; ColumnHeading = name; }
        public string GetName() => name;
        public string ColumnHeading { get; set; }
    }
}
