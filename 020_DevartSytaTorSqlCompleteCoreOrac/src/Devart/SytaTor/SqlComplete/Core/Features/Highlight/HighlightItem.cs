namespace Devart.SytaTor.SqlComplete.Core.Features.Highlight
{
	/// <summary>
	/// A keyword (or keyword sequence) of a block group: where it stands in the block, whether it
	/// may repeat (Cascaded), and how many of its tokens must be there (0 = all).
	/// </summary>
	public class HighlightItem
	{
		public HighlightItem(int groupId, ItemLocation location, int[] tokens)
		{
			GroupId = groupId;
			Location = location;
			Tokens = tokens;
		}

		public int GroupId { get; }

		public ItemLocation Location { get; }

		public int[] Tokens { get; }

		public bool Cascaded { get; set; }

		public int RequiredTokensCount { get; set; }
	}
}
