/*
 * A Control that lets BoundsHelper adjust its bounds after each base SetBoundsCore.
 */
using System.Windows.Forms;
using Interop;

namespace Devart.Shell.Compare
{
	public class FixedControl : Control
	{
		protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
		{
			base.SetBoundsCore(x, y, width, height, specified);
			// UpdateBounds runs only when the helper returns true, using the values it may have
			// changed.
			if (BoundsHelper.ApplyBoundsSpecified(this, ref x, ref y, ref width, ref height, specified))
				UpdateBounds(x, y, width, height);
		}
	}
}
