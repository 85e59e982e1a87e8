/*
 * Registers the shared execution-warnings option page for Oracle by passing the Oracle provider id
 * to the base page. The attributes file it under Documents at order 65.
 */
using Devart.SytaTor.ExecutionListener.ExecutionWarnings;
using Devart.Shell;

namespace Devart.SytaTor.ExecutionWarnings.Oracle
{
	[EnvironmentOptionPageCategory]
	[DocumentsOptionPageCategory]
	[OptionPage(Category="Documents", Name="ExecutionWarningsOptionsBranch", Resource=typeof(ExecutionWarningsSR), Id="ExecutionWarningsOptionsPage", Order=65)]
	internal class OracleExecutionWarningsOptionPage : ExecutionWarningsOptionPage
	{
		public OracleExecutionWarningsOptionPage()
			: base(Constants.OracleProviderId)
		{
		}
	}
}
