namespace Devart.SytaTor.SqlComplete.Core.SyntaxContexts
{
	/// <summary>
	/// Where a token lies relative to the caret: before it, touching it (the caret is inside the
	/// token or right after its last character), or after it.
	/// </summary>
	public enum RelativePosition
	{
		Before,
		AtCaret,
		After
	}
}
