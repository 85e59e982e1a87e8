using System;

namespace Devart.Shell
{
    /// <summary>
    /// A name an option group was saved under before; it stays readable under it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class ObsoleteOptionGroupNameAttribute : Attribute
    {
        public string Name { get; set; }
    }
}
