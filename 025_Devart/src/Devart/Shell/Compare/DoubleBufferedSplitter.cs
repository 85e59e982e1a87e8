using System.Windows.Forms;

namespace Devart.Shell.Compare
{
	/// <summary>
	/// A Splitter that paints through an off-screen buffer, so it does not flicker while the panes
	/// beside it are resized.
	/// </summary>
	public class DoubleBufferedSplitter : Splitter
	{
		public DoubleBufferedSplitter()
		{
			this.SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
		}
	}
}
