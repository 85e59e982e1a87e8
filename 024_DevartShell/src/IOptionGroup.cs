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

        /// <summary>
        /// The option's value in a group of the same type just made (its default).
        /// </summary>
        public static object GetDefaultValue(this IOptionGroup group, string optionName) =>
            ((IOptionGroup)System.Activator.CreateInstance(group.GetType(), true)).GetValue(optionName);
    }
}
