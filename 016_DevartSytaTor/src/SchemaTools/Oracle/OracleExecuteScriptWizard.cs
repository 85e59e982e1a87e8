using Devart.Shell;

namespace Devart.SytaTor.SchemaTools.Oracle
{
	/// <summary>
	/// The script execution wizard of Oracle connections: the script runs in a schema.
	/// </summary>
	internal class OracleExecuteScriptWizard : ExecuteScriptWizard
	{
		public OracleExecuteScriptWizard(IIocContainer container)
			: base(container)
		{
		}
	}
}
