using Devart.SytaTor.Copilot.Data;
using Devart.SytaTor.DeclarationRepository;

namespace Devart.SytaTor.Copilot.Metadata
{
	/// <summary>
	/// The provider's name map with the context's connection database as the current schema.
	/// </summary>
	public class DefaultNameMapFactory : IDefaultNameMapFactory
	{
		public IDefaultNameMap Create(CopilotContext context)
		{
			IDefaultNameMap map = context.Container.Resolve<IDefaultNameMap>();
			map.SetCurrentOwner(DeclarationType.Database, context.Metadata.Database);
			return map;
		}
	}
}
