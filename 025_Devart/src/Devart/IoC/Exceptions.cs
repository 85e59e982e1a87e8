/*
 * Defines the container's exceptions. ComponentNotFoundException is thrown when resolution yields
 * nothing for a type, and ComponentNotResolvableException is thrown when no usable constructor
 * exists. Both keep the component type and derive from IocException, which only passes a message
 * on.
 */
using System;

namespace Devart.IoC
{
	public partial class ComponentNotFoundException : IocException
	{
		private readonly Type _componentType;

		public ComponentNotFoundException(Type componentType) : base($"Component {componentType} not found")
		{
			_componentType = componentType;
		}

		public Type ComponentType => _componentType;
	}
	public partial class ComponentNotResolvableException : IocException
	{
		private readonly Type _componentType;

		public ComponentNotResolvableException(Type componentType) : base($"Component {componentType} cannot be resolved")
		{
			_componentType = componentType;
		}

		public Type ComponentType => _componentType;
	}

	public class IocException : Exception
	{
		public IocException(string message) : base(message)
		{
		}
	}
}
