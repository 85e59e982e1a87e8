using System;

namespace Devart.Shell
{
    /// <summary>
    /// An option's display name: the resource class's property named by the key.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public class StringResourceAttribute : Attribute
    {
        public StringResourceAttribute(Type resource, string key)
        {
            Resource = resource;
            Key = key;
        }

        public Type Resource { get; }

        public string Key { get; }

        /// <summary>
        /// The text: the resource class's property named by the key.
        /// </summary>
        public string GetValue() => (string)Resource.GetProperty(Key).GetValue(null);
    }

    /// <summary>
    /// An option's description: the resource class's property named by the key.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public class FullDescriptionAttribute : Attribute
    {
        public FullDescriptionAttribute(Type resource, string key)
        {
            Resource = resource;
            Key = key;
        }

        public Type Resource { get; }

        public string Key { get; }
    }
}
