using System;

namespace Devart.Shell
{
    /// <summary>
    /// Declares, on an option page, the category that pages name: its text (Name, a key of
    /// Resource) and its place among the categories (Order).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class OptionPageCategoryAttribute : Attribute
    {
        public OptionPageCategoryAttribute(string category)
        {
            Category = category;
        }

        public string Category { get; }

        public string Name { get; set; }

        public Type Resource { get; set; }

        public int Order { get; set; }
    }

    /// <summary>
    /// The Environment category, first in the Options dialog.
    /// </summary>
    public class EnvironmentOptionPageCategoryAttribute : OptionPageCategoryAttribute
    {
        public EnvironmentOptionPageCategoryAttribute()
            : base("Environment")
        {
            Name = "Environment";
        }
    }

    /// <summary>
    /// The Documents category.
    /// </summary>
    public class DocumentsOptionPageCategoryAttribute : OptionPageCategoryAttribute
    {
        public DocumentsOptionPageCategoryAttribute()
            : base("Documents")
        {
            Name = "Documents";
        }
    }
}
