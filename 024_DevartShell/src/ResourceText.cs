using System;
using System.Reflection;

namespace Devart.Shell
{
    /// <summary>
    /// The text that attributes name by a resource class and a key: the class's static string
    /// property of that name, or the key itself where there is none.
    /// </summary>
    internal static class ResourceText
    {
        public static string Get(Type resource, string key)
        {
            return resource?.GetProperty(key, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)?.GetValue(null) as string ?? key;
        }
    }
}
