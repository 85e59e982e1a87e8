using System.Drawing;

namespace Devart.Shell.Compare
{
	/// <summary>
	/// The colours difference blocks are highlighted with until the options say otherwise.
	/// </summary>
	public static class DefaultColors
	{
		/// <summary>
		/// Light blue, for lines changed on one side.
		/// </summary>
		public static readonly Color DefaultModifiedBlockColor = Color.FromArgb(204, 224, 255);

		/// <summary>
		/// Light red, for lines the other side does not have.
		/// </summary>
		public static readonly Color DefaultMissingBlockColor = Color.FromArgb(255, 208, 208);

		/// <summary>
		/// Light green, for lines added on one side.
		/// </summary>
		public static readonly Color DefaultNewBlockColor = Color.FromArgb(208, 244, 208);

		/// <summary>
		/// Light yellow, for lines that moved to another place.
		/// </summary>
		public static readonly Color DefaultMovedBlockColor = Color.FromArgb(255, 240, 184);
	}
}
