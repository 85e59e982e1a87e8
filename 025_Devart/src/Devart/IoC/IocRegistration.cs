/*
 * Holds one container entry: the component type, the implementor type or a prebuilt instance, the
 * lifestyle, and the resolver that builds it. Every member is a plain settable property.
 * DefaultIocResolver writes Instance after building a Singletone, and later resolutions then
 * return that stored object.
 */
using System;

namespace Devart.IoC
{
	public class IocRegistration
	{
		private Type _componentType;
		public Type ComponentType
		{
			get { return _componentType; }
			set { _componentType = value; }
		}

		private IocLifestyle _lifestyle;
		public IocLifestyle Lifestyle
		{
			get { return _lifestyle; }
			set { _lifestyle = value; }
		}

		private IIocResolver _resolver;
		public IIocResolver Resolver
		{
			get { return _resolver; }
			set { _resolver = value; }
		}

		private Type _implementorType;
		public Type ImplementorType
		{
			get { return _implementorType; }
			set { _implementorType = value; }
		}

		private Object _instance;
		public Object Instance
		{
			get { return _instance; }
			set { _instance = value; }
		}
	}
}
