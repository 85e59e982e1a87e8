using System;
using System.Linq;
using System.Reflection;

namespace Devart.Shell
{
    /// <summary>
    /// The exported document factories (ServiceManager.Exports) whose feature is available.
    /// </summary>
    public static class DocumentFactories
    {
        /// <summary>
        /// The factory whose extension the file has, or null.
        /// </summary>
        public static IDocumentFactory FindByFile(string fileName)
        {
            string extension = System.IO.Path.GetExtension(fileName).TrimStart('.');
            Type type = Types().FirstOrDefault(t => t.GetCustomAttributes<DocumentFactoryExtensionAttribute>()
                .Any(a => string.Equals(a.Extension, extension, StringComparison.OrdinalIgnoreCase)));
            return type == null ? null : (IDocumentFactory)Activator.CreateInstance(type, true);
        }

        /// <summary>
        /// The factories' filters for an open dialog, in their order, each ending with '|'.
        /// </summary>
        public static string OpenFilters => string.Concat(Types().SelectMany(t => t.GetCustomAttributes<DocumentFactoryFilterAttribute>())
            .OrderBy(a => a.Order).Select(a => a.Filter + "|"));

        /// <summary>
        /// The factory's filter for a save dialog.
        /// </summary>
        public static string SaveFilter(Type factory) => string.Join("|", factory.GetCustomAttributes<DocumentFactoryFilterAttribute>()
            .Where(a => (a.Usage & FilterUsages.Save) != 0).OrderBy(a => a.Order).Select(a => a.Filter));

        private static System.Collections.Generic.IEnumerable<Type> Types() => ServiceManager.Exports
            .Where(t => typeof(IDocumentFactory).IsAssignableFrom(t) && t.GetCustomAttribute<DocumentFactoryAttribute>() is DocumentFactoryAttribute a
                && (string.IsNullOrEmpty(a.Feature) || ServiceManager.Features.IsAvailable(a.Feature)));
    }
}
