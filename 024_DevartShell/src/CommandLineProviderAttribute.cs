using System;

namespace Devart.Shell
{
    /// <summary>
    /// Marks an exported class as the console's handler of /name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class CommandLineProviderAttribute : Attribute
    {
        public CommandLineProviderAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public string Feature { get; set; }
    }
}
