/*
 * Declares one read-only string, ShortcutContext, for implementers to supply.
 */
namespace Devart.Shell
{
    public interface IShortcutContextProvider
    {
        string ShortcutContext { get; }
    }
}
