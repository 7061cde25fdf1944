using Autodesk.Revit.DB;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ScheduleExporter.Tests
{
    /// <summary>
    /// The tests' model on the host's stand-in: three doors with writable Mark and Comments and a
    /// read-only Family, a door schedule that is not itemized, and a wall schedule with no walls.
    /// </summary>
    static class Model
    {
        public static Document Build(out ViewSchedule doors)
        {
            Document doc = new Document();
            ElementId category = new ElementId(BuiltInCategory.OST_Doors);
            for (int i = 1; i <= 3; i++)
            {
                Element door = new Element(doc, category);
                new Parameter(door, "Mark", "D" + i, false);
                new Parameter(door, "Comments", "Door " + i, false);
                new Parameter(door, "Family", "Single door", true);
            }
            doors = ViewSchedule.CreateSchedule(doc, category);
            doors.Name = "Doors/All";
            doors.Definition.IsItemized = false;
            foreach (SchedulableField field in doors.Definition.GetSchedulableFields())
                doors.Definition.AddField(field).ColumnHeading = field.GetName(doc).ToUpper();
            ViewSchedule.CreateSchedule(doc, new ElementId(BuiltInCategory.OST_Walls)).Name = "Walls";
            return doc;
        }
    }
}
