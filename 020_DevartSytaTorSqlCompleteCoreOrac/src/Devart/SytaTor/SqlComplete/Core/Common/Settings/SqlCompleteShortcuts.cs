using System.Windows.Forms;

namespace Devart.SytaTor.SqlComplete.Core.Common.Settings
{
	/// <summary>
	/// The keys of the completion features in an editor.
	/// </summary>
	public static class SqlCompleteShortcuts
	{
		public const Keys ListMembers = Keys.Control | Keys.Space;
		public const Keys GoToDefinition = Keys.F12;
		public const Keys SmartTag = Keys.Control | Keys.OemPeriod;
	}
}
