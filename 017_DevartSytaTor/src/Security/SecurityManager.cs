using System;
using System.Collections.Generic;
using Devart.Shell;

namespace Devart.SytaTor.Security
{
	/// <summary>
	/// Keeps a security object for each connection, made by the connection's provider container
	/// (its ISecurityObject registration), for the tool window of the id given.
	/// </summary>
	public class SecurityManager : ISecurityManager
	{
		private readonly Dictionary<IDataConnectionSupport, ISecurityObject> securityObjects = new Dictionary<IDataConnectionSupport, ISecurityObject>();

		public SecurityManager(Guid toolWindowId)
		{
			ToolWindowId = toolWindowId;
		}

		public Guid ToolWindowId { get; }

		public object GetSecurityObject(IDataConnectionSupport connectionSupport)
		{
			if (!securityObjects.TryGetValue(connectionSupport, out ISecurityObject securityObject))
			{
				IIocContainer container = ServiceManager.GetContainer(connectionSupport.Provider);
				securityObject = container.Resolve<ISecurityObject>(container, connectionSupport);
				securityObjects[connectionSupport] = securityObject;
			}
			return securityObject;
		}
	}
}
