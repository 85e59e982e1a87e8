using System.Collections.Generic;

namespace Devart.Shell
{
    /// <summary>
    /// Says, for a page showing an option group in a context (a wizard, a document), how each option
    /// is named, shown, enabled, edited and reset; optionsToRefresh gathers the options a change
    /// touches.
    /// </summary>
    public interface IOptionGroupController
    {
        string GetName(object context, IOptionGroup group, string name);
        string GetDisplayText(object context, IOptionGroup group, string name);
        string GetDescription(object context, IOptionGroup group, string name);
        bool IsEnabled(object context, IOptionGroup group, string name);
        bool IsVisible(object context, IOptionGroup group, string name);
        bool HasSpecialEditor(object context, IOptionGroup group, string name);
        object GetValue(object context, IOptionGroup group, string name);
        object GetDefaultValue(object context, IOptionGroup group, string name);
        bool SetValue(object context, IOptionGroup group, string name, object value, IList<string> optionsToRefresh);
        bool Edit(object context, IOptionGroup group, string name, IList<string> optionsToRefresh);
        bool OnValueChanging(object context, IOptionGroup group, string name, object newValue, IList<string> optionsToRefresh);
    }
}
