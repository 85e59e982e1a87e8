using System;

namespace Devart.Shell
{
    /// <summary>
    /// The ids of the shell's own tool windows.
    /// </summary>
    public static class ToolWindows
    {
        public static readonly Guid Output = new Guid("0C8B4F37-52D2-4F43-9D52-2E6A1B7F8C10");
    }
}
