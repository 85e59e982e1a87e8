namespace Devart.SytaTor.Copilot.Metadata
{
	/// <summary>
	/// A parameter of a tool: a property of the JSON object its calls pass; Enum lists the values
	/// it takes, if limited.
	/// </summary>
	public class ChatToolParameter
	{
		public string Name { get; set; }

		public string Description { get; set; }

		public bool IsRequired { get; set; }

		public string[] Enum { get; set; }
	}
}
