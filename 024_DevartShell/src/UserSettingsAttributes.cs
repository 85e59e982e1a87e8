using System;

namespace Devart.Shell
{
    /// <summary>
    /// Marks an exported UserSettingsProvider: the settings it names (UserSettingsOption) belong to
    /// the user's settings when its feature is available.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class UserSettingsProviderAttribute : Attribute
    {
        public string Feature { get; set; }
    }

    /// <summary>
    /// A setting of the user's: the option group Key, shown as Name (a key of Resource) with its
    /// Description, under Category.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class UserSettingsOptionAttribute : Attribute
    {
        public UserSettingsOptionAttribute(string key)
        {
            Key = key;
        }

        public string Key { get; }
        public string Category { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public Type Resource { get; set; }
    }

    /// <summary>
    /// Declares, on a UserSettingsProvider, a category of the user's settings: its text (Name, a
    /// key of Resource), its place (Order) and the category it stands under (Parent).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class UserSettingsCategoryAttribute : Attribute
    {
        public UserSettingsCategoryAttribute(string category)
        {
            Category = category;
        }

        public string Category { get; }
        public string Name { get; set; }
        public Type Resource { get; set; }
        public int Order { get; set; }
        public string Parent { get; set; }
    }

    /// <summary>
    /// The Options category of the user's settings: the option groups.
    /// </summary>
    public class OptionsUserSettingsCategoryAttribute : UserSettingsCategoryAttribute
    {
        public OptionsUserSettingsCategoryAttribute()
            : base("Options")
        {
            Name = "Options";
        }
    }
}
