using Devart.Shell;

namespace Devart.SytaTor.SqlComplete.EntitySystem
{
	/// <summary>
	/// Text that replaces a span of an editor's text (Start to End; equal for an insertion).
	/// </summary>
	public class TextChange
	{
		public TextChange(TextSpan span, string text)
		{
			Span = span;
			Text = text;
		}

		public TextSpan Span { get; }

		public string Text { get; }
	}
}
