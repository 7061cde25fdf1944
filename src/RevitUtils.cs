using System.IO;
using System.Linq;
using Autodesk.Revit.DB;

namespace ScheduleExporter
{
    public static class RevitUtils
    {
        /// <summary>
        /// Call inside an open transaction. Binds a temporary text parameter ElementGUID to the
        /// schedule's category, fills it with each element's UniqueId and returns a duplicate of
        /// the schedule with that field first. Rolling the transaction back removes both.
        /// </summary>
        public static ViewSchedule createTemporarySchedule(Document doc, ViewSchedule schedule)
        {
            Autodesk.Revit.ApplicationServices.Application app = doc.Application;
            string sharedParametersFile = app.SharedParametersFilename;
            string tempFile = Path.GetTempFileName();
            app.SharedParametersFilename = tempFile;
            Definition definition = app.OpenSharedParameterFile().Groups.Create("ScheduleExporter").Definitions
                .Create(new ExternalDefinitionCreationOptions("ElementGUID", SpecTypeId.String.Text));
            app.SharedParametersFilename = sharedParametersFile;
            File.Delete(tempFile);

            CategorySet categories = new CategorySet();
            categories.Insert(Category.GetCategory(doc, schedule.Definition.CategoryId));
            doc.ParameterBindings.Insert(definition, new InstanceBinding(categories));
            foreach (Element element in new FilteredElementCollector(doc, schedule.Id).WhereElementIsNotElementType())
                element.LookupParameter("ElementGUID").Set(element.UniqueId);

            ViewSchedule copy = (ViewSchedule)doc.GetElement(schedule.Duplicate(ViewDuplicateOption.Duplicate));
            copy.Definition.InsertField(copy.Definition.GetSchedulableFields().First(f => f.GetName(doc) == "ElementGUID"), 0);
            return copy;
        }
    }
}
