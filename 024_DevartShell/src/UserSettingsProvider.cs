namespace Devart.Shell
{
    /// <summary>
    /// An exported class whose attributes (UserSettingsProvider, UserSettingsOption,
    /// UserSettingsCategory) name the option groups that make up the user's settings.
    /// </summary>
    public abstract class UserSettingsProvider
    {
    }
}
