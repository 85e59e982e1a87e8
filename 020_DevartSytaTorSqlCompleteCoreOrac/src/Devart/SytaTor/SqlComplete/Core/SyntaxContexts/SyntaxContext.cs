using System.Collections.Generic;
using System.Drawing;

namespace Devart.SytaTor.SqlComplete.Core.SyntaxContexts
{
	/// <summary>
	/// The name at the caret (Start to End), whether it is qualified, and the names under which the
	/// statement's table sources are reached (aliases, or table names without an alias).
	/// </summary>
	public class SyntaxContext : ISyntaxContext
	{
		public SyntaxContext(Point start, Point end, bool isQualified, IList<string> tableSources)
		{
			Start = start;
			End = end;
			IsQualified = isQualified;
			TableSources = tableSources ?? new List<string>();
		}

		public Point Start { get; }

		public Point End { get; }

		public bool IsQualified { get; }

		public IList<string> TableSources { get; }
	}
}
