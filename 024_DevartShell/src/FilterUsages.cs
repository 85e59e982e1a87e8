using System;

namespace Devart.Shell
{
    /// <summary>
    /// The file dialogs a document factory's filter is shown in besides the Open dialog.
    /// </summary>
    [Flags]
    public enum FilterUsages
    {
        None = 0,
        Save = 1
    }
}
