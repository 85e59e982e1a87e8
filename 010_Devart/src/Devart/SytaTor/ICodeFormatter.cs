using System;
using System.Linq;
using Devart.Shell;

namespace Devart.SytaTor
{
	/// <summary>
	/// Lays out SQL text for showing: the options (an option group, or null for the defaults) and
	/// the session's settings (the server it is for).
	/// </summary>
	public interface ICodeFormatter
	{
		string FormatText(string text, IOptionGroup options, CodeFormatterSettings settings);
	}

	public class CodeFormatterSettings
	{
		public CodeFormatterSettings(IIocContainer container, IServerInformation serverInformation)
		{
			Container = container;
			ServerInformation = serverInformation;
		}

		public IIocContainer Container { get; }

		public IServerInformation ServerInformation { get; }
	}

	/// <summary>
	/// The plain layout: the lines as written, without trailing blanks and the blank lines before
	/// and after them, ended as the system ends lines.
	/// </summary>
	internal class SqlCodeFormatter : ICodeFormatter
	{
		public string FormatText(string text, IOptionGroup options, CodeFormatterSettings settings)
		{
			if (text == null)
				return null;
			string[] lines = text.Replace("\r\n", "\n").Split('\n').Select(l => l.TrimEnd()).ToArray();
			int first = Array.FindIndex(lines, l => l.Length > 0), last = Array.FindLastIndex(lines, l => l.Length > 0);
			return first < 0 ? string.Empty : string.Join(Environment.NewLine, lines, first, last - first + 1);
		}
	}
}
