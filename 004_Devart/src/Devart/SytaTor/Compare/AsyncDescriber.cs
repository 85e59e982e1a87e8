using System.Collections.Generic;
using Devart.Shell;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// Reads the objects of a source (a database's schema, a snapshot) for a store to keep;
	/// Describe reads them, with their DDL, and sets ServerInformation.
	/// </summary>
	public abstract class AsyncDescriber
	{
		protected AsyncDescriber(IIocContainer container)
		{
			Container = container;
		}

		public IIocContainer Container { get; }

		public IServerInformation ServerInformation { get; protected set; }

		public abstract IList<ComparedObject> Describe();
	}
}
