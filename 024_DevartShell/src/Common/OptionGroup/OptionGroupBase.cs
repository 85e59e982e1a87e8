using System;
using System.Linq;
using System.Reflection;

namespace Devart.Shell.Common.OptionGroup
{
    /// <summary>
    /// An option group whose options are its public properties and fields marked [Persistent].
    /// GetValue and SetValue reach them by name; SetDefaults gives them their [DefaultValue]s.
    /// </summary>
    public abstract class OptionGroupBase : IOptionGroup, ICloneable
    {
        /// <summary>
        /// The group's name, as its OptionGroup attribute gives it.
        /// </summary>
        public virtual string OptionsId => GetType().GetCustomAttribute<OptionGroupAttribute>()?.Name;

        public virtual object GetValue(string optionName) => GetOption(optionName).GetValue(this);

        public virtual void SetValue(string optionName, object value) => GetOption(optionName).SetValue(this, value);

        public virtual bool IsOptionSupported(string optionName) => OptionGroupInfo.FromType(GetType()).Options.Any(o => o.Id == optionName);

        public void SetDefaults()
        {
            foreach (OptionInfo option in OptionGroupInfo.FromType(GetType()).Options.Where(o => o.HasDefaultValue))
                SetValue(option.Id, option.DefaultValue);
        }

        public void CopyTo(OptionGroupBase target)
        {
            foreach (OptionInfo option in OptionGroupInfo.FromType(GetType()).Options)
                target.SetValue(option.Id, GetValue(option.Id));
        }

        public virtual object Clone()
        {
            var clone = (OptionGroupBase)Activator.CreateInstance(GetType(), true);
            CopyTo(clone);
            return clone;
        }

        private OptionInfo GetOption(string optionName)
        {
            return OptionGroupInfo.FromType(GetType()).Options.FirstOrDefault(o => o.Id == optionName)
                ?? throw new ArgumentException($"The option group {OptionsId} has no option {optionName}.", nameof(optionName));
        }
    }
}
