using Devart.Shell;

namespace Devart.SytaTor.Copilot.Data
{
	/// <summary>
	/// What the assistant's tools work in: the provider's container and the connection whose
	/// metadata they read (its Database is the current schema).
	/// </summary>
	public class CopilotContext
	{
		public CopilotContext(IIocContainer container, IDataConnectionSupport metadata)
		{
			Container = container;
			Metadata = metadata;
		}

		public IIocContainer Container { get; }

		public IDataConnectionSupport Metadata { get; }
	}
}
