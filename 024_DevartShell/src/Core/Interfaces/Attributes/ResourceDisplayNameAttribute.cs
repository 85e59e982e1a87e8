using System;
using System.ComponentModel;
using System.Reflection;

namespace Devart.Shell.Core.Interfaces.Attributes
{
    /// <summary>
    /// A display name read from a resource class's property.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class ResourceDisplayNameAttribute : DisplayNameAttribute
    {
        public ResourceDisplayNameAttribute(Type resource, string key)
            : base((string)resource.GetProperty(key, BindingFlags.Public | BindingFlags.Static).GetValue(null))
        {
        }
    }
}
