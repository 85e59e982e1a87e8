using System.Collections.Generic;
using System.Linq;
using Devart.Shell;
using Devart.SytaTor.UI.Interfaces;

namespace Devart.SytaTor.UI.Presenters
{
	/// <summary>
	/// The destinations of a provider: the user's connections whose provider's container is the one
	/// given.
	/// </summary>
	public class DatabaseDestinationPresenter : IDatabaseDestinationPresenter
	{
		private readonly IIocContainer container;

		public DatabaseDestinationPresenter(IIocContainer container)
		{
			this.container = container;
		}

		public virtual bool DatabaseVisible => true;

		public IEnumerable<IDataConnection> GetConnections()
		{
			return ServiceManager.GetService<IDataConnectionService>().Where(c => ServiceManager.GetContainer(c.Provider) == container).ToList();
		}
	}
}
