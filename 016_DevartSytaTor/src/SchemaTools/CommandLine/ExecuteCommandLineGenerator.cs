/*
 * Builds the command line for the execute argument. AppendAttributeText writes inputfile as a file
 * attribute and encoding as a formatted attribute, and passes every other name to the base.
 * GetFileAttributeValue gives the path for inputfile and defers all other names. Both overrides
 * cast Parameters to ExecuteCommandLineParameters, so that must be its type.
 */
using System.Text;
using Devart.Shell;

namespace Devart.SytaTor.SchemaTools
{
	/// <summary>
	/// Writes /execute's command line: /inputfile and /encoding besides the base's attributes.
	/// </summary>
	public class ExecuteCommandLineGenerator : BaseCommandLineGenerator
	{
		public ExecuteCommandLineGenerator(IIocContainer container, ExecuteCommandLineParameters parameters)
			: base(container, parameters)
		{
		}

		public override string MainArgument => "execute";

		protected override void AppendAttributeText(StringBuilder sb, string attributeName)
		{
			switch (attributeName)
			{
				case "inputfile":
					AppendFileAttributeText(sb, attributeName);
					break;
				case "encoding":
					// A null Encoding is written as an empty string, so the formatter never
					// receives null.
					AppendFormatedAttributeText(sb, attributeName, ((ExecuteCommandLineParameters)Parameters).Encoding ?? string.Empty, false, false, true);
					break;
				default:
					base.AppendAttributeText(sb, attributeName);
					break;
			}
		}

		protected override string GetFileAttributeValue(string optionName)
		{
			return optionName == "inputfile" ? ((ExecuteCommandLineParameters)Parameters).InputFile : base.GetFileAttributeValue(optionName);
		}
	}
}
