/*
 * A FixedPanel that paints double-buffered, all within its paint message.
 */
using System.Windows.Forms;

namespace Devart.Shell.Compare
{
	public class MapPanel : FixedPanel
	{
		public MapPanel()
		{
			this.SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
		}
	}
}
