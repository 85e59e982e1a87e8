using Devart.SytaTor;
using Devart.SytaTor.ExecutionListener.ExecutionWarnings;

namespace Devart.SytaTor.ExecutionWarnings.Oracle
{
	/// <summary>
	/// The Oracle execution listener: the warnings of the Oracle rules before an Oracle script
	/// runs.
	/// </summary>
	internal class OracleExecutionWarningsListener : ExecutionWarningsListener
	{
		public OracleExecutionWarningsListener()
			: base(Constants.OracleProviderId)
		{
		}
	}
}
