using System;

namespace Devart.Shell
{
    /// <summary>
    /// Marks an exported class as a module; the shell creates and attaches it when its feature is
    /// available.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class ModuleAttribute : Attribute
    {
        public ModuleAttribute(string id, bool loadOnDemand)
        {
            Id = new Guid(id);
            LoadOnDemand = loadOnDemand;
        }

        public Guid Id { get; }

        public bool LoadOnDemand { get; }

        public string Feature { get; set; }
    }
}
