using System.Collections.Generic;

namespace CopilotSessionHistory
{
	/// <summary>
	/// Shows a message's markdown code as plain text: the lines of a ``` block indented, the
	/// backticks of inline code left out.
	/// </summary>
	internal class MessageFormatter
	{
		public string Format(string text)
		{
			var lines = new List<string>();
			bool inCode = false;
			foreach (string line in text.Replace("\r\n", "\n").Split('\n'))
			{
				if (line.TrimStart().StartsWith("```"))
				{
					inCode = !inCode;
					continue;
				}
				lines.Add(inCode ? "    " + line : line.Replace("`", string.Empty));
			}
			return string.Join("\n", lines);
		}
	}
}
