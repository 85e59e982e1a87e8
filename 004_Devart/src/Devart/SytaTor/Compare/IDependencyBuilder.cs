using System.Collections.Generic;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// Finds what the objects of databases depend on: Initialize with the databases, their objects
	/// by kind and the connection, then BuildDependencies gives each object's dependencies.
	/// </summary>
	public interface IDependencyBuilder
	{
		bool UpdateStatusBar { get; set; }

		void Initialize(string[] databases, IDictionary<string, IList<IDbObject>> objects, IDataConnectionSupport connectionSupport, IServerInformation serverInformation, object progress);

		IDictionary<IDbObject, IList<DependencyInfo>> BuildDependencies();
	}

	/// <summary>
	/// An object that another depends on.
	/// </summary>
	public class DependencyInfo
	{
		public IDbObject DependsOn { get; set; }
	}
}
