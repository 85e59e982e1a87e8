using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Reflection;
using System.Runtime.Versioning;
using Devart.Shell.Integration.Interfaces;

namespace Devart.Shell.Integration
{
    /// <summary>
    /// Applied at assembly level, once per resource class; the host can switch each named class's
    /// display language.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class LocalizableResourcesAttribute : Attribute, ILocalizable
    {
        [ResourceExposure(ResourceScope.Assembly)]
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "CA2000 false positive: ResourceManager does not implement IDisposable in .NET 4.0")]
        public LocalizableResourcesAttribute(Type localizableType)
        {
            // The property is looked up on first Localize, not here; a type without a static
            // Culture property (public, or internal as generated resource classes have it) fails
            // then.
            cultureInfoProperty = new Lazy<PropertyInfo>(() => localizableType.GetProperty("Culture", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic));
        }

        public void Localize(CultureInfo lang)
        {
            // Static property, so the target is null; every later lookup through that resource
            // class uses the new culture.
            cultureInfoProperty.Value.SetValue(null, lang, null);
        }

        private readonly Lazy<PropertyInfo> cultureInfoProperty;
    }
}
