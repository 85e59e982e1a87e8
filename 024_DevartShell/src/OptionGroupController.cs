namespace Devart.Shell
{
    /// <summary>
    /// Says, for the pages showing an option group in a context (a wizard, a connection, …), which
    /// options are shown and enabled and what they hold; the base shows and enables them all with
    /// the group's values.
    /// </summary>
    public class OptionGroupController
    {
        public virtual bool IsEnabled(object context, IOptionGroup group, string name)
        {
            return group.IsOptionSupported(name);
        }

        public virtual bool IsVisible(object context, IOptionGroup group, string name)
        {
            return group.IsOptionSupported(name);
        }

        /// <summary>
        /// The value of the option in a group just made (the default).
        /// </summary>
        public virtual object GetDefaultValue(object context, IOptionGroup group, string name)
        {
            return ((IOptionGroup)System.Activator.CreateInstance(group.GetType(), true)).GetValue(name);
        }

        public virtual object GetValue(object context, IOptionGroup group, string name)
        {
            return group.GetValue(name);
        }
    }
}
