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

        public string Name { get; set; }
    }
}
