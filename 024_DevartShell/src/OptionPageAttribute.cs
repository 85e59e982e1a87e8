using System;

namespace Devart.Shell
{
    /// <summary>
    /// Marks an exported BaseOptionsControl as a page of the Options dialog: Name (a key of
    /// Resource) under Category, sorted by Order, shown when its feature is available.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class OptionPageAttribute : Attribute
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public Type Resource { get; set; }

        public string Category { get; set; }

        public int Order { get; set; }

        public string Feature { get; set; }
    }
}
