/*
 * A ComboBox whose bounds, once set by the base, may be adjusted by BoundsHelper.
 */
using System.Xml.Serialization;
using System.Windows.Forms;
using Interop;

namespace Devart.Shell.Compare
{
	public class FixedComboBox : ComboBox
	{
		protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
		{
			base.SetBoundsCore(x, y, width, height, specified);
			// The helper gets the requested values by reference; only when it returns true are its
			// adjusted values pushed back through UpdateBounds.
			if (BoundsHelper.ApplyBoundsSpecified(this, ref x, ref y, ref width, ref height, specified))
				UpdateBounds(x, y, width, height);
		}
	}
}
