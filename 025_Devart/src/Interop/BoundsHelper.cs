/*
 * Fills in each bounds component not flagged in specified from the control's current position and
 * size, raises width and height to any positive minimum size, and reports whether the result
 * differs from the control's current bounds.
 */
using System;
using System.Windows.Forms;
namespace Interop;
internal static class BoundsHelper
{
	public static bool ApplyBoundsSpecified(Control control, ref int x, ref int y, ref int width, ref int height, BoundsSpecified specified)
	{
		// With None, all four passed values are kept as given.
		if (specified != BoundsSpecified.None)
		{
			if ((specified & BoundsSpecified.X) == BoundsSpecified.None)
			{
				x = control.Left;
			}
			if ((specified & BoundsSpecified.Y) == BoundsSpecified.None)
			{
				y = control.Top;
			}
			if ((specified & BoundsSpecified.Width) == BoundsSpecified.None)
			{
				width = control.Width;
			}
			if ((specified & BoundsSpecified.Height) == BoundsSpecified.None)
			{
				height = control.Height;
			}
		}
		if (control.MinimumSize.Width > 0)
		{
			width = Math.Max(width, control.MinimumSize.Width);
		}
		if (control.MinimumSize.Height > 0)
		{
			height = Math.Max(height, control.MinimumSize.Height);
		}
		return x != control.Left || y != control.Top || width != control.Width || height != control.Height;
	}
}
