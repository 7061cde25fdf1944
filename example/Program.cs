// The host's part, played on the stand-in in stubs/RevitAPI: builds a small model with a schedule
// as the active view, loads the add-in named in ScheduleExporter.addin, lists its ribbon buttons
// and runs the command of each button named on the command line.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

class Program
{
    static void Main(string[] args)
    {
        Document doc = new Document();
        ElementId doors = new ElementId(BuiltInCategory.OST_Doors);
        for (int i = 1; i <= 3; i++)
        {
            Element door = new Element(doc, doors);
            new Parameter(door, "Mark", "D" + i, false);
            new Parameter(door, "Comments", "Door " + i, false);
            new Parameter(door, "Family", "Single door", true);
        }
        ViewSchedule schedule = ViewSchedule.CreateSchedule(doc, doors);
        schedule.Name = "Door Schedule";
        // Schedulable fields come from parameters that elements of the category already have, so
        // the doors must exist first; each heading is the upper-cased name, e.g. Mark gives MARK,
        // so name and heading differ.
        foreach (SchedulableField field in schedule.Definition.GetSchedulableFields())
            schedule.Definition.AddField(field).ColumnHeading = field.GetName(doc).ToUpper();
        UIDocument uidoc = new UIDocument(doc) { ActiveView = schedule };

        string manifest = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ScheduleExporter.addin");
        XElement addIn = XDocument.Load(manifest).Root.Element("AddIn");
        // The Assembly named in the manifest is resolved against the manifest's own folder, not
        // the working directory.
        Assembly addInAssembly = Assembly.LoadFrom(Path.Combine(Path.GetDirectoryName(manifest), addIn.Element("Assembly").Value));
        UIControlledApplication application = new UIControlledApplication();
        ((IExternalApplication)addInAssembly.CreateInstance(addIn.Element("FullClassName").Value)).OnStartup(application);

        // Cast throws if any ribbon item is not a PushButton.
        foreach (PushButton button in application.GetRibbonPanels().SelectMany(p => p.GetItems()).Cast<PushButton>())
        {
            Console.WriteLine(button.Name + ": " + button.ItemText + " (" + button.ClassName + ")");
            // Every button is listed, but only those whose Name is passed as an argument, e.g.
            // ExportSchedule, are run.
            if (!args.Contains(button.Name))
                continue;
            IExternalCommand command = (IExternalCommand)Assembly.LoadFrom(button.AssemblyName).CreateInstance(button.ClassName);
            string message = string.Empty;
            // Each command gets a new UIApplication over the same uidoc, so a later command sees
            // what an earlier one left in the document; the Result is printed.
            Console.WriteLine(button.Name + " -> " + command.Execute(new ExternalCommandData(new UIApplication(uidoc)), ref message, new ElementSet()));
        }
    }
}
