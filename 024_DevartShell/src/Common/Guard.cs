using System;

namespace Devart.Shell.Common
{
    public static class Guard
    {
        /// <summary>
        /// Throws ArgumentException unless the object is a T.
        /// </summary>
        /// <summary>
        /// Throws ArgumentException for a null or empty text.
        /// </summary>
        public static void ArgumentNotNullOrEmpty(string value, string name)
        {
            if (string.IsNullOrEmpty(value))
                throw new ArgumentException($"{name} is empty.", name);
        }

        public static void CheckObjectType<T>(object value)
        {
            if (!(value is T))
            {
                throw new ArgumentException(string.Format("{0} is not a {1}.", value, typeof(T).Name));
            }
        }
    }
}
