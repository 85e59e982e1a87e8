using System;

namespace Devart.Shell.Compare
{
	/// <summary>
	/// The buttons a <see cref="CustomMessageBox"/> shows; also names its default button.
	/// </summary>
	[Flags]
	public enum CustomMessageBoxButtons
	{
		/// <summary>
		/// Closes the box with DialogResult.Cancel.
		/// </summary>
		Cancel = 1
	}
}
