using System.IO;
using Devart.Shell;

namespace Devart.SytaTor.SchemaTools
{
	/// <summary>
	/// Writes a script's statements to its writer: statements given as text, and where the
	/// script's body begins (the server it was written for).
	/// </summary>
	public class ScriptBuilderOutput
	{
		private readonly TextWriter writer;
		private readonly IOptionGroup options;

		public ScriptBuilderOutput(TextWriter writer, IOptionGroup options)
		{
			this.writer = writer;
			this.options = options;
		}

		/// <summary>
		/// The server the script is for, from BeginScript on.
		/// </summary>
		public IServerInformation ServerInformation { get; private set; }

		public ScriptType ScriptType { get; private set; }

		public bool IsStarted { get; private set; }

		/// <summary>
		/// Starts the script's body, for the server; with sqlPlusSettings the SQL*Plus settings the
		/// options ask for come first (SET DEFINE OFF, so that an ampersand in the data is data).
		/// </summary>
		public void BeginScript(ScriptType scriptType, IServerInformation serverInformation, bool sqlPlusSettings)
		{
			ScriptType = scriptType;
			ServerInformation = serverInformation;
			IsStarted = true;
			if (sqlPlusSettings && SytaTorUtils.GetOptionValue(options, "IncludeDefine", false))
			{
				writer.WriteLine("SET DEFINE OFF;");
			}
		}

		/// <summary>
		/// Writes a statement given whole (with its terminator), then blankLines empty lines.
		/// </summary>
		public void ProcessCustomStatement(string statement, int blankLines)
		{
			writer.WriteLine(statement);
			for (int i = 0; i < blankLines; i++)
			{
				writer.WriteLine();
			}
		}

		public void Write(string text)
		{
			writer.Write(text);
		}

		public void EndScript()
		{
			IsStarted = false;
			writer.Flush();
		}
	}
}
