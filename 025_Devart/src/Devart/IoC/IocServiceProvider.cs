using System;

namespace Devart.IoC
{
	/// <summary>
	/// A container that is also an IServiceProvider; what it cannot resolve itself it asks of the
	/// outer provider.
	/// </summary>
	public class IocServiceProvider : IocContainer, IServiceProvider
	{
		private readonly IServiceProvider _outer;

		public IocServiceProvider(IServiceProvider outer)
		{
			_outer = outer;
		}

		public object GetService(Type serviceType)
		{
			return CanResolve(serviceType) ? Resolve(serviceType) : _outer?.GetService(serviceType);
		}
	}
}
