using Autodesk.Revit.UI;

namespace ScheduleExporter
{
    /// <summary>
    /// The add-in's start: the host creates it from ScheduleExporter.addin and calls OnStartup,
    /// which puts the export and import buttons on a ribbon panel.
    /// </summary>
    public class Ribbon : IExternalApplication
    {
        public Result OnStartup(UIControlledApplication application)
        {
            RibbonPanel panel = application.CreateRibbonPanel("Schedule exporter");
            string assemblyPath = typeof(Ribbon).Assembly.Location;
            panel.AddItem(new PushButtonData("ExportSchedule", "Export schedule", assemblyPath, typeof(Btns.btnScheduleExporter).FullName));
            panel.AddItem(new PushButtonData("ImportSchedule", "Import schedule", assemblyPath, typeof(Btns.btnScheduleImporter).FullName));
            return Result.Succeeded;
        }

        public Result OnShutdown(UIControlledApplication application)
        {
            return Result.Succeeded;
        }
    }
}
