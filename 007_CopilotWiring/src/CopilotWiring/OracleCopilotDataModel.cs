/*
 * Copilot model whose only change is the assistant name "OracleAssistant". It is registered as the
 * CopilotModel singleton.
 */
using Devart.SytaTor.Copilot.Data;
using Devart.Shell;
using System.Diagnostics.CodeAnalysis;

namespace CopilotWiring
{
	internal sealed class OracleCopilotDataModel : CopilotModel
	{
		public OracleCopilotDataModel(IIocContainer container)
			: base(container)
		{
		}

		protected override string Assistant => "OracleAssistant";
	}
}
