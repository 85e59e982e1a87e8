using System;
using System.Drawing;

namespace Devart.Shell.Common.Utils
{
    public static class WinUtils
    {
        /// <summary>
        /// The size (in pixels at 96 dots per inch) at the screen's dots per inch.
        /// </summary>
        public static int Scale(int size)
        {
            using (Graphics graphics = Graphics.FromHwnd(IntPtr.Zero))
            {
                return (int)(size * graphics.DpiX / 96);
            }
        }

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
