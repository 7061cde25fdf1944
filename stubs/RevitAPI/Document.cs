// Stand-in for the CAD host's API: an in-memory document of elements, parameters and views,
// with transactions that undo their changes. It is not the host; see README.md.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.Attributes
{
    public enum TransactionMode { Automatic, Manual, ReadOnly }

    [AttributeUsage(AttributeTargets.Class)]
    public class TransactionAttribute : Attribute
    {
        public TransactionAttribute(TransactionMode mode) { Mode = mode; }
        public TransactionMode Mode { get; }
    }
}

namespace Autodesk.Revit.DB
{
    public enum BuiltInCategory { OST_Walls = -2000011, OST_Doors = -2000023, OST_Schedules = -2000573 }

    public class ElementId
    {
        public ElementId(long id) { Value = id; }
        public ElementId(BuiltInCategory category) : this((long)category) { }
        public long Value { get; }
        public override bool Equals(object obj) => obj is ElementId other && other.Value == Value;
        public override int GetHashCode() => Value.GetHashCode();
    }

    public class Document
    {
        internal readonly List<Element> elements = new List<Element>();
        /// <summary>Undo steps of the open transaction, or null when none is open.</summary>
        internal List<Action> undoLog;
        private long lastId = 100000;

        public Document() { ParameterBindings = new BindingMap(this); }

        public Autodesk.Revit.ApplicationServices.Application Application { get; } = new Autodesk.Revit.ApplicationServices.Application();
        public View ActiveView { get; internal set; }
        public BindingMap ParameterBindings { get; }

        public Element GetElement(ElementId id) => elements.FirstOrDefault(e => e.Id.Equals(id));

        internal ElementId NewId() => new ElementId(++lastId);

        /// <summary>Makes a change and, inside a transaction, remembers how to undo it.</summary>
        internal void Change(Action change, Action undo)
        {
            // The change applies even when no transaction is open; Revit instead throws when a
            // document is modified outside a transaction.
            change();
            undoLog?.Add(undo);
        }
    }

    public class Element
    {
        internal readonly List<Parameter> parameters = new List<Parameter>();
        internal readonly ElementId categoryId;

        /// <summary>Adds an element of the given category to the document (model building only).</summary>
        public Element(Document document, ElementId categoryId)
        {
            Document = document;
            this.categoryId = categoryId;
            Id = document.NewId();
            UniqueId = Guid.NewGuid().ToString() + "-" + Id.Value.ToString("x8");
            document.Change(() => document.elements.Add(this), () => document.elements.Remove(this));
        }

        public Document Document { get; }
        public ElementId Id { get; }
        public string UniqueId { get; }
        public string Name { get; set; } = string.Empty;

        public Parameter LookupParameter(string name) => parameters.FirstOrDefault(p => p.name == name);
    }

    public class Category
    {
        private Category(ElementId id) { Id = id; }
        public ElementId Id { get; }
        public static Category GetCategory(Document document, ElementId categoryId) => new Category(categoryId);
    }

    /// <summary>The stand-in's parameters all hold text.</summary>
    public enum StorageType { String }

    public class Parameter
    {
        internal readonly string name;
        private readonly Element element;
        private string value;

        /// <summary>Adds a named text parameter to an element (model building only).</summary>
        public Parameter(Element element, string name, string value, bool isReadOnly)
        {
            this.element = element;
            this.name = name;
            this.value = value;
            IsReadOnly = isReadOnly;
            element.Document.Change(() => element.parameters.Add(this), () => element.parameters.Remove(this));
        }

        public bool IsReadOnly { get; }
        public StorageType StorageType => StorageType.String;
        public string AsString() => value;

        /// <summary>Text parameters take the display text as it is.</summary>
        public bool SetValueString(string text) => Set(text);

        public bool Set(string value)
        {
            if (IsReadOnly) throw new InvalidOperationException("The parameter is read-only.");
            string old = this.value;
            element.Document.Change(() => this.value = value, () => this.value = old);
            return true;
        }
    }

    public class ElementSet { }

    public enum TransactionStatus { Uninitialized, Started, RolledBack, Committed }

    public class Transaction : IDisposable
    {
        private readonly Document document;

        public Transaction(Document document, string name) { this.document = document; }

        public TransactionStatus Start()
        {
            if (document.undoLog != null) throw new InvalidOperationException("A transaction is already open.");
            document.undoLog = new List<Action>();
            return TransactionStatus.Started;
        }

        public TransactionStatus Commit()
        {
            document.undoLog = null;
            return TransactionStatus.Committed;
        }

        public TransactionStatus RollBack()
        {
            List<Action> log = document.undoLog;
            document.undoLog = null;
            for (int i = log.Count - 1; i >= 0; i--)
                log[i]();
            return TransactionStatus.RolledBack;
        }

        public void Dispose()
        {
            if (document.undoLog != null) RollBack();
        }
    }

    public class FilteredElementCollector : IEnumerable<Element>
    {
        private IEnumerable<Element> elements;

        public FilteredElementCollector(Document document) { elements = document.elements.ToList(); }

        /// <summary>With a schedule's id: the elements of the schedule's category.</summary>
        public FilteredElementCollector(Document document, ElementId viewId)
        {
            // Only a schedule's id works here, and the result is every element of its category;
            // Revit's view-based collector accepts any view id and gives the elements visible in
            // that view.
            ElementId categoryId = ((ViewSchedule)document.GetElement(viewId)).Definition.CategoryId;
            elements = document.elements.Where(e => e.categoryId.Equals(categoryId)).ToList();
        }

        public FilteredElementCollector OfClass(Type type) { elements = elements.Where(type.IsInstanceOfType); return this; }
        /// <summary>
        /// Neither this nor the next method filters anything; Revit's WhereElementIsNotElementType
        /// drops element types.
        /// </summary>
        public FilteredElementCollector WhereElementIsViewIndependent() => this;
        public FilteredElementCollector WhereElementIsNotElementType() => this;
        public IList<Element> ToElements() => elements.ToList();
        public ICollection<ElementId> ToElementIds() => elements.Select(e => e.Id).ToList();
        public IEnumerator<Element> GetEnumerator() => elements.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
