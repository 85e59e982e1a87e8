/*
 * Marks a class for IocContainer.ScanAssembly, which registers the class as the implementor of the
 * given component type. Singletone is the default lifestyle, and AllowMultiple permits several
 * registrations on one class.
 */
using System;

namespace Devart.IoC
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class IocRegisterAttribute : Attribute
	{
		private readonly Type _componentType;
		private readonly IocLifestyle _lifestyle;
		public IocRegisterAttribute(Type componentType) : this(componentType, IocLifestyle.Singletone)
		{
		}
		public IocRegisterAttribute(Type componentType, IocLifestyle lifestyle)
		{
			_componentType = componentType;
			_lifestyle = lifestyle;
		}

		public Type ComponentType => _componentType;

		public IocLifestyle Lifestyle => _lifestyle;
	}
}
