/*
 * Panel and UserControl subclasses that share one bounds override: the base applies the requested
 * bounds, then BoundsHelper may adjust them and UpdateBounds records the result.
 */
using System.Windows.Forms;
using Interop;

namespace Devart.Shell.Compare
{
	public class FixedPanel : Panel
	{
		protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
		{
			base.SetBoundsCore(x, y, width, height, specified);
			if (BoundsHelper.ApplyBoundsSpecified(this, ref x, ref y, ref width, ref height, specified))
				UpdateBounds(x, y, width, height);
		}
	}

	/// <summary>
	/// Same override as FixedPanel, for controls that derive from UserControl.
	/// </summary>
	public class FixedUserControl : UserControl
	{
		protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
		{
			base.SetBoundsCore(x, y, width, height, specified);
			// A false return keeps the bounds the base call just set.
			if (BoundsHelper.ApplyBoundsSpecified(this, ref x, ref y, ref width, ref height, specified))
				UpdateBounds(x, y, width, height);
		}
	}
}
