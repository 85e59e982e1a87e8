namespace Devart.SytaTor.SqlComplete.Core.Features.Common.Generators
{
	/// <summary>
	/// Text to insert and where the caret goes in it.
	/// </summary>
	public class CompletionResult
	{
		public CompletionResult(string text, int caretOffset)
		{
			Text = text;
			CaretOffset = caretOffset;
		}

		public string Text { get; }

		public int CaretOffset { get; }
	}
}
