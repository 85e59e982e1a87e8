namespace Devart.Shell
{
    /// <summary>
    /// A group of options reached by name. GetValue and SetValue throw for a name the group does
    /// not hold; IsOptionSupported tells whether it holds it.
    /// </summary>
    public interface IOptionGroup
    {
        object GetValue(string optionName);
        void SetValue(string optionName, object value);
        bool IsOptionSupported(string optionName);
    }

    public static class OptionGroupExtensions
    {
        public static T GetValue<T>(this IOptionGroup group, string optionName) => (T)group.GetValue(optionName);
    }
}
