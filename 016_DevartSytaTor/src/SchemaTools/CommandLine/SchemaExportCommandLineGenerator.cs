/*
 * Builds the schema export command line for derived generators. outputfile goes through the
 * file-attribute path and gets its value from GetFileAttributeValue; every other attribute name is
 * left to the base.
 */
using System.Text;
using Devart.Shell;

namespace Devart.SytaTor.SchemaTools
{
	/// <summary>
	/// Writes /schemaexport's command line: /outputfile besides the base's attributes.
	/// </summary>
	public abstract class SchemaExportCommandLineGenerator : BaseCommandLineGenerator
	{
		protected SchemaExportCommandLineGenerator(IIocContainer container, ConnectableCommandLineParameters parameters)
			: base(container, parameters)
		{
		}

		protected override void AppendAttributeText(StringBuilder sb, string attributeName)
		{
			if (attributeName == "outputfile")
			{
				AppendFileAttributeText(sb, attributeName);
			}
			else
			{
				base.AppendAttributeText(sb, attributeName);
			}
		}

		protected override string GetFileAttributeValue(string optionName)
		{
			// The cast needs Parameters to be a SchemaExportCommandLineParameters. The constructor
			// accepts any ConnectableCommandLineParameters, so a derived class must pass that
			// subtype or this line throws InvalidCastException.
			return optionName == "outputfile" ? ((SchemaExportCommandLineParameters)Parameters).OutputFile : base.GetFileAttributeValue(optionName);
		}
	}
}
