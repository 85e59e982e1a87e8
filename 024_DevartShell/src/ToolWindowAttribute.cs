using System;

namespace Devart.Shell
{
    /// <summary>
    /// Marks an exported control as a tool window; the main window docks it, captioned Name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class ToolWindowAttribute : Attribute
    {
        public string Id { get; set; }

        /// <summary>
        /// The caption, or with Resource the name of the resource class's property that holds it.
        /// </summary>
        public string Name { get; set; }

        public int ImageId { get; set; } = -1;

        public Type Resource { get; set; }

        /// <summary>
        /// The feature the tool window belongs to.
        /// </summary>
        public string Feature { get; set; }

        public string Caption => Resource == null ? Name : (string)Resource.GetProperty(Name).GetValue(null);
    }
}
