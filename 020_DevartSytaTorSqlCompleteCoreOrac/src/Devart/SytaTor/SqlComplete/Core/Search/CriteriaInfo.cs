using System.Collections.Generic;

namespace Devart.SytaTor.SqlComplete.Core.Search
{
	/// <summary>
	/// A part of a searched name as written: its text, its argument list (null when it has none)
	/// and its member modifier.
	/// </summary>
	public class CriteriaInfo
	{
		public CriteriaInfo(string text)
		{
			Text = text;
		}

		public string Text { get; set; }

		public IList<string> Arguments { get; set; }

		public string Access { get; set; }
	}
}
