using System;

namespace Devart.Shell
{
    /// <summary>
    /// Marks a public property or field of an option group as an option, kept in the settings file.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public class PersistentAttribute : Attribute
    {
    }
}
