using System;

namespace Devart.Shell
{
    /// <summary>
    /// The program's option groups, by name. StartEditGroup gives a copy of a group to edit;
    /// FinishEditGroup commits it (apply) or drops it. A committed change is saved in the settings
    /// file and raises OptionGroupChanged.
    /// </summary>
    public interface IOptionService
    {
        event EventHandler<OptionGroupChangedEventArgs> OptionGroupChanged;

        IOptionGroup StartEditGroup(string groupName);
        void FinishEditGroup(string groupName, bool apply);
        object GetValue(string groupName, string optionName);
        void SetValue(string groupName, string optionName, object value);
    }

    public class OptionGroupChangedEventArgs : EventArgs
    {
        public OptionGroupChangedEventArgs(string groupName)
        {
            GroupName = groupName;
        }

        public string GroupName { get; }
    }
}
