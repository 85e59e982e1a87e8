using System;

namespace Devart.Shell
{
    /// <summary>
    /// A category of an option group's options (the category the options' CategoryAttribute
    /// names): its caption and description, the resource class's properties of those names, and
    /// its place among the categories (Order; Level, its depth). OverrideBaseDefinition replaces the
    /// base group's definition of the category.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class CategoryInfoAttribute : Attribute
    {
        public CategoryInfoAttribute(string category, Type resource, string nameStringId, string descriptionStringId, int order, int level)
        {
            Category = category;
            Resource = resource;
            NameStringId = nameStringId;
            DescriptionStringId = descriptionStringId;
            Order = order;
            Level = level;
        }

        public string Category { get; }

        public Type Resource { get; }

        public string NameStringId { get; }

        public string DescriptionStringId { get; }

        public int Order { get; }

        public int Level { get; }

        public bool OverrideBaseDefinition { get; set; }

        public string Name => GetText(NameStringId);

        public string Description => GetText(DescriptionStringId);

        private string GetText(string stringId)
        {
            return (string)Resource.GetProperty(stringId)?.GetValue(null) ?? stringId;
        }
    }
}
