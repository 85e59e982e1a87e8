using System;

namespace Devart.Shell
{
    /// <summary>
    /// Marks an exported option group; the option service creates it under Name when its feature is
    /// available.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class OptionGroupAttribute : Attribute
    {
        public string Name { get; set; }

        public string Feature { get; set; }
    }
}
