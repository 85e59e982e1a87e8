namespace Devart.SytaTor.Copilot.Metadata
{
	/// <summary>
	/// A tool's answer: the text and how many objects it tells of.
	/// </summary>
	public class ObjectMetadataResult
	{
		public ObjectMetadataResult(string text, int itemsCount)
		{
			Text = text;
			ItemsCount = itemsCount;
		}

		public string Text { get; }

		public int ItemsCount { get; }
	}
}
