namespace Devart.Shell.Compare
{
	/// <summary>
	/// The colours a <see cref="ColorProvider"/> gives.
	/// </summary>
	public enum ColorIndex
	{
		/// <summary>
		/// The background behind the controls.
		/// </summary>
		MainBackground,

		/// <summary>
		/// The background of text boxes and editors.
		/// </summary>
		EditorBackground,

		/// <summary>
		/// The text of text boxes and editors.
		/// </summary>
		EditorForeground,

		/// <summary>
		/// The frame drawn around a control.
		/// </summary>
		ControlBorder
	}
}
