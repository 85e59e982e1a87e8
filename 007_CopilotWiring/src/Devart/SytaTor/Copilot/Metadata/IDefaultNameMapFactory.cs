using Devart.SytaTor.Copilot.Data;

namespace Devart.SytaTor.Copilot.Metadata
{
	/// <summary>
	/// The default owners of a context's names (the current schema).
	/// </summary>
	public interface IDefaultNameMapFactory
	{
		IDefaultNameMap Create(CopilotContext context);
	}
}
