using System;
using System.Drawing;

namespace Devart.Shell.Common.Utils
{
    public static class WinUtils
    {
        /// <summary>
        /// True when the screen has more than 96 dots per inch (large fonts).
        /// </summary>
        public static bool SystemHasLargeFonts
        {
            get
            {
                using (Graphics graphics = Graphics.FromHwnd(IntPtr.Zero))
                {
                    return graphics.DpiX > 96;
                }
            }
        }
    }
}
