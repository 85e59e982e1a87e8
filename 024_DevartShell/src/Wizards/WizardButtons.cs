using System;

namespace Devart.Shell.Wizards
{
    /// <summary>
    /// The buttons of a wizard that its pages enable or disable.
    /// </summary>
    [Flags]
    public enum WizardButtons
    {
        None = 0,
        Back = 1,
        Next = 2,
        Cancel = 4,
        All = Back | Next | Cancel
    }
}
