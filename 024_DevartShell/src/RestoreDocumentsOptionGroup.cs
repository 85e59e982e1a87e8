using System.ComponentModel;
using Devart.Shell.Common.OptionGroup;

namespace Devart.Shell
{
    /// <summary>
    /// What the shell restores of the last session; Environment › General sets
    /// ActivateLastActiveWindow from the startup action.
    /// </summary>
    [OptionGroup(Name = "RestoreDocuments")]
    public class RestoreDocumentsOptionGroup : OptionGroupBase
    {
        public RestoreDocumentsOptionGroup()
        {
            SetDefaults();
        }

        [Persistent, DefaultValue(false)]
        public bool ActivateLastActiveWindow { get; set; }
    }
}
