using System;
using System.Drawing;
using System.Linq;
using Devart.Shell;
using Devart.SytaTor.LanguageService;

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

		/// <summary>
		/// For a text that starts at a rule of the grammar (SQL completion's inserted text).
		/// </summary>
		public CodeFormatterSettings(IIocContainer container, StartParseRule startRule)
		{
			Container = container;
			StartRule = startRule;
		}

		public IIocContainer Container { get; }

		public IServerInformation ServerInformation { get; }

		public StartParseRule StartRule { get; }

		/// <summary>
		/// Columns put before every line but the first (the text goes in at that column).
		/// </summary>
		public int InitialIndent { get; set; }

		/// <summary>
		/// A place in the text (X column, Y line); with TraceCaretPosition the formatter moves it
		/// to the same place of the laid-out text.
		/// </summary>
		public Point CaretPosition { get; set; }

		public bool TraceCaretPosition { get; set; }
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
			if (first < 0)
			{
				return string.Empty;
			}
			int indent = settings != null ? settings.InitialIndent : 0;
			if (indent > 0)
			{
				for (int i = first + 1; i <= last; i++)
				{
					if (lines[i].Length > 0)
					{
						lines[i] = new string(' ', indent) + lines[i];
					}
				}
			}
			if (settings != null && settings.TraceCaretPosition)
			{
				Point caret = settings.CaretPosition;
				int y = Math.Min(Math.Max(caret.Y, first), last);
				int x = Math.Min(caret.X + (y > first ? indent : 0), lines[y].Length);
				settings.CaretPosition = new Point(x, y - first);
			}
			return string.Join(Environment.NewLine, lines, first, last - first + 1);
		}
	}
}
