using System.Collections.Generic;

namespace Devart.SytaTor.SqlComplete.Core.Features.Highlight
{
	public interface IHighlightBlocksContainer
	{
		/// <summary>
		/// The items of a block group.
		/// </summary>
		IEnumerable<HighlightItem> GetHighlightBlocks(int groupId);
	}
}
