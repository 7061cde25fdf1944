/*
 * Runs as a Revit command that returns a failed result when the license check fails; otherwise it
 * opens the export dialog on the active document and reports success once the dialog closes.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using ScheduleExporter.Forms;

namespace ScheduleExporter.Btns
{   
    [TransactionAttribute(TransactionMode.Manual)]
    class btnScheduleExporter : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            //Check license code validation
            if (!Crypto.Licensing()) return Result.Failed;

            using (frmScheduleExport form = new frmScheduleExport(commandData.Application.ActiveUIDocument.Document))
                form.ShowDialog();
            return Result.Succeeded;
        }
    }
}
