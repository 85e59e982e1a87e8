namespace Devart.SytaTor.SqlComplete.Core.ContextDetection
{
	public class ContextHelperCreationSettings
	{
		/// <summary>
		/// True when the editor has text selected at the caret.
		/// </summary>
		public bool IsSelectionExists { get; set; }
	}
}
