using System.Text;
using Devart.Shell;

namespace Devart.SytaTor.SchemaTools
{
	/// <summary>
	/// Writes a schema tool's command line: the command (MainArgument) as /name, the connection as
	/// the base writes it, the database as /database.
	/// </summary>
	public abstract class BaseCommandLineGenerator : ConnectableCommandLineGenerator
	{
		protected BaseCommandLineGenerator(IIocContainer container, ConnectableCommandLineParameters parameters)
			: base(container, parameters)
		{
		}

		public new BaseCommandLineParameters Parameters => (BaseCommandLineParameters)base.Parameters;

		public abstract string MainArgument { get; }

		protected override void AppendAttributeText(StringBuilder sb, string attributeName)
		{
			if (attributeName == MainArgument)
			{
				AppendFormatedAttributeText(sb, attributeName, null, false, false, false);
			}
			else if (attributeName == "database")
			{
				AppendFormatedAttributeText(sb, attributeName, Parameters.DatabaseName ?? string.Empty, false, false, false);
			}
			else
			{
				base.AppendAttributeText(sb, attributeName);
			}
		}
	}
}
