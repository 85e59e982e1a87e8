using System;

namespace Devart.Shell
{
    /// <summary>
    /// Where the main window docks a tool window: the side of its panel and the panel's width.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class ToolWindowLayoutAttribute : Attribute
    {
        public int Width { get; set; }

        public DockingSide DockingSide { get; set; }
    }
}
