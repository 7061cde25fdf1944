// Stand-in for the CAD host's API: shared parameter definitions and their binding to categories,
// kept in memory. It is not the host; see README.md.
using System.Collections.Generic;
using System.IO;

namespace Autodesk.Revit.ApplicationServices
{
    public class Application
    {
        public string SharedParametersFilename { get; set; } = string.Empty;

        /// <summary>The definitions live in memory; the file only has to exist.</summary>
        public Autodesk.Revit.DB.DefinitionFile OpenSharedParameterFile() =>
            File.Exists(SharedParametersFilename) ? new Autodesk.Revit.DB.DefinitionFile() : null;
    }
}

namespace Autodesk.Revit.DB
{
    public class DefinitionFile
    {
        public DefinitionGroups Groups { get; } = new DefinitionGroups();
    }

    public class DefinitionGroups
    {
        public DefinitionGroup Create(string name) => new DefinitionGroup();
    }

    public class DefinitionGroup
    {
        public Definitions Definitions { get; } = new Definitions();
    }

    public class Definitions
    {
        public Definition Create(ExternalDefinitionCreationOptions option) => new Definition(option.Name);
    }

    public class Definition
    {
        internal Definition(string name) { Name = name; }
        public string Name { get; }
    }

    public class ForgeTypeId { }

    public static class SpecTypeId
    {
        public static class String
        {
            public static ForgeTypeId Text { get; } = new ForgeTypeId();
        }
    }

    public class ExternalDefinitionCreationOptions
    {
        /// <summary>
        /// The type argument is dropped; Revit uses it as the new parameter's data type.
        /// </summary>
        public ExternalDefinitionCreationOptions(string name, ForgeTypeId type) { Name = name; }
        public string Name { get; set; }
    }

    public class CategorySet
    {
        internal readonly List<ElementId> ids = new List<ElementId>();
        public bool Insert(Category item) { ids.Add(item.Id); return true; }
    }

    public abstract class Binding { }

    public class InstanceBinding : Binding
    {
        internal readonly CategorySet categories;
        public InstanceBinding(CategorySet categorySet) { categories = categorySet; }
    }

    public class BindingMap
    {
        private readonly Document document;
        internal BindingMap(Document document) { this.document = document; }

        /// <summary>Gives every element of the bound categories an empty, writable parameter.</summary>
        public bool Insert(Definition key, Binding item)
        {
            // Only elements already in the document get the parameter; in Revit an instance
            // binding also covers elements of the bound categories added later.
            foreach (Element element in document.elements.ToArray())
                if (((InstanceBinding)item).categories.ids.Contains(element.categoryId))
                    new Parameter(element, key.Name, string.Empty, false);
            return true;
        }
    }
}
