using System.Collections.Generic;
using System.Linq;

namespace Devart.SytaTor.SqlComplete.Core.Features.Highlight
{
	/// <summary>
	/// The block groups of a language; this one has none.
	/// </summary>
	public class HighlightBlocksContainer : IHighlightBlocksContainer
	{
		public virtual IEnumerable<HighlightItem> GetHighlightBlocks(int groupId)
		{
			return Enumerable.Empty<HighlightItem>();
		}
	}
}
