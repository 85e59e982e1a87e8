using System.Drawing;

namespace Devart.SytaTor.SqlComplete.Core
{
	/// <summary>
	/// The piece of text completion works on: from the start of the name being typed (its
	/// qualifiers included) to the caret. X is the column, Y the line.
	/// </summary>
	public interface ISyntaxContext
	{
		Point Start { get; }

		Point End { get; }
	}
}
