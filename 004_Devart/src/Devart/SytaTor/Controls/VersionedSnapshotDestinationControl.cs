using System.Windows.Forms;
using Devart.Shell;

namespace Devart.SytaTor.Controls
{
	/// <summary>
	/// A snapshot kept in a version control system as a comparison's side (registered in the
	/// provider's comparison container; no version control system is reached here).
	/// </summary>
	public class VersionedSnapshotDestinationControl : UserControl
	{
		public VersionedSnapshotDestinationControl(IIocContainer container)
		{
			Container = container;
		}

		public IIocContainer Container { get; }
	}
}
