using System;

namespace Devart.Shell
{
    /// <summary>
    /// The extension (without the dot) of the files a document factory opens.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class DocumentFactoryExtensionAttribute : Attribute
    {
        public string Extension { get; set; }

        public int Order { get; set; }
    }
}
