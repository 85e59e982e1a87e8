using System;

namespace Devart.Shell
{
    /// <summary>
    /// Each member is one bit, so behaviours combine; None (or Default) means no flags set.
    /// </summary>
    [Flags]
    public enum CommandBehaviour
    {
        None = 0,
        Default = None,
        DefaultDisabled = 1 << 0,
        DefaultInvisible = 1 << 1,
        DefaultChecked = 1 << 2,
        DynamicText = 1 << 3,
        List = 1 << 4,
        DynamicImage = 1 << 5,
    }
}
