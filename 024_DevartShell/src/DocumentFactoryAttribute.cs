using System;

namespace Devart.Shell
{
    /// <summary>
    /// Marks an exported IDocumentFactory; the shell makes its documents when its feature is
    /// available (DocumentFactories).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class DocumentFactoryAttribute : Attribute
    {
        public DocumentFactoryAttribute(string id)
        {
            Id = new Guid(id);
        }

        public Guid Id { get; }

        public string Feature { get; set; }
    }
}
