using System;

namespace Devart.Shell
{
    /// <summary>
    /// The file dialogs a document factory's filter is shown in besides the Open dialog (Open
    /// names that dialog alone).
    /// </summary>
    [Flags]
    public enum FilterUsages
    {
        None = 0,
        Save = 1,
        Open = 2
    }
}
