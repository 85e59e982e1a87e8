using Devart.Shell;

namespace Devart.SytaTor.SchemaTools
{
	/// <summary>
	/// Writes /schemaimport's command line: /execute's attributes under the import's command.
	/// </summary>
	public class SchemaImportCommandLineGenerator : ExecuteCommandLineGenerator
	{
		public SchemaImportCommandLineGenerator(IIocContainer container, ExecuteCommandLineParameters parameters)
			: base(container, parameters)
		{
		}

		public override string MainArgument => "schemaimport";
	}
}
