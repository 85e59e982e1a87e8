using System;

namespace Devart.Shell
{
    /// <summary>
    /// A file dialog's filter ("Name (*.ext)|*.ext") of a document factory's files: the resource
    /// class's property Name holds it. The Open dialog shows every filter, the Save dialog those
    /// with FilterUsages.Save.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class DocumentFactoryFilterAttribute : Attribute
    {
        public Type Resource { get; set; }

        public string Name { get; set; }

        public int Order { get; set; }

        public FilterUsages Usage { get; set; }

        public string Filter => (string)Resource.GetProperty(Name).GetValue(null);
    }
}
