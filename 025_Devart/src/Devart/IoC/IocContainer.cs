/*
 * A registry keyed by component type that builds instances through each registration's resolver.
 * When a type is not registered here, it falls back to an optional parent container. Every Add
 * overload goes through AddCore, which rejects duplicates. Resolve takes a lock, tracks the types
 * currently being resolved so a type cannot resolve itself recursively, and throws when nothing is
 * found. The container registers itself on construction, and disposal disposes the stored
 * instances other than itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

namespace Devart.IoC
{
	public class IocContainer : IDisposable
	{
		#region Private Fields
		private readonly Dictionary<Type, IocRegistration> _componentTypes = new Dictionary<Type, IocRegistration>();

		private readonly object _objIntsLock = new Object();

		protected IocContainer parent;


		/// <summary>
		/// Types whose resolution is in progress. While a type is listed here, CanResolve and
		/// ResolveCore treat it as not registered locally. A constructor that asks for its own
		/// component type is therefore sent to the parent or fails, instead of recursing forever.
		/// </summary>
		private List<Type> _resolving = new List<Type>();

		private bool _isDisposed;

		#endregion

		#region Constructors

		public IocContainer() : this(null)
		{
		}

		public IocContainer(IocContainer parent)
		{
			this.parent = parent;
			// Lets components take the container as a constructor parameter. The Dispose loop
			// skips this self entry.
			Add(typeof(IocContainer), this);
		}

		~IocContainer()
		{
			Dispose(false);
		}
		#endregion

		#region Public Methods

		[EditorBrowsable(EditorBrowsableState.Never)]
		public void SetParent(IocContainer parent)
		{
			// A parent can be set only when none is set yet, while passing null always clears it.
			if (parent != null && this.parent != null)
				throw new InvalidOperationException("Parent container cannot be changed");
			this.parent = parent;
		}

		public void Add(Type componentType, Type implementorType)
		{
			Add(componentType, implementorType, IocLifestyle.Singletone);
		}

		public void Add(Type componentType, Type implementorType, IocLifestyle lifestyle)
		{
			if (implementorType == null)
				throw new ArgumentNullException("implementorType");
			AddCore(componentType, implementorType, null, CreateDefaultResolver(), lifestyle);
		}

		public void Add(Type componentType, IIocResolver resolver, IocLifestyle lifestyle)
		{
			if (resolver == null)
				throw new ArgumentNullException("resolver");
			AddCore(componentType, null, null, resolver, lifestyle);
		}

		public void Add(Type componentType, object implementor)
		{
			if (implementor == null)
				throw new ArgumentNullException("implementor");
			AddCore(componentType, null, implementor, CreateDefaultResolver(), IocLifestyle.Singletone);
		}


		public void Remove(Type componentType)
		{
			if (componentType == null)
				throw new ArgumentNullException("componentType");
			// After disposal a removal is silently ignored.
			if(_isDisposed)
				return;
			_componentTypes.Remove(componentType);
		}

		public void Clear()
		{
			// Removes every registration without disposing any instances, including the
			// container's own IocContainer entry.
			_componentTypes.Clear();
		}

		public virtual bool CanResolve(Type componentType)
		{
			if (componentType == null)
			{
				throw new ArgumentNullException("componentType");
			}
			if (_componentTypes.ContainsKey(componentType) && !_resolving.Contains(componentType))
				return true;
			if (parent != null && parent.CanResolve(componentType))
				return true;
			return false;
		}

		public T Resolve<T>()
		{
			return (T)Resolve(typeof(T));
		}

		public T TryResolve<T>()
		{
			return (T)TryResolve(typeof(T));
		}

		public object Resolve(Type componentType)
		{
			// Monitor locks are reentrant. Nested Resolve calls made by resolvers for constructor
			// parameters on the same thread therefore pass this lock.
			lock (_objIntsLock)
			{
				if (componentType == null)
				{
					throw new ArgumentNullException("componentType");
				}
				object inst = ResolveCore(componentType);
				if (inst == null)
				{
					throw new ComponentNotFoundException(componentType);
				}
				return inst;
			}
		}

		public object TryResolve(Type componentType)
		{
			// Returns null instead of throwing only when CanResolve fails. A resolver error in
			// Resolve still throws.
			if (!CanResolve(componentType))
				return null;
			return Resolve(componentType);
		}


		public void ScanAssembly(Assembly assembly, bool exportedOnly)
		{
			Type[] types;
			if (exportedOnly)
				types = assembly.GetExportedTypes();
			else
				types = assembly.GetTypes();
			foreach (Type componentType in types)
			{
				object[] attrs = componentType.GetCustomAttributes(typeof(IocRegisterAttribute), false);
				foreach (IocRegisterAttribute attr in attrs)
				{
					// AllowMultiple lets one class register under several component types. A
					// duplicate component type makes Add throw ArgumentException, which ends the
					// scan partway through.
					Add(attr.ComponentType, componentType, attr.Lifestyle);
				}
			}
		}
		#endregion

		#region Not public
		protected virtual object ResolveCore(Type componentType)
		{
			if (_componentTypes.ContainsKey(componentType) && !_resolving.Contains(componentType))
			{
				// The finally block removes the mark even when the resolver throws, so a failed
				// resolution does not leave the type blocked.
				_resolving.Add(componentType);
				try
				{
					IocRegistration reg = _componentTypes[componentType];
					return reg.Resolver.Resolve(this, reg);
				}
				finally
				{
					_resolving.Remove(componentType);
				}
			}
			// This is also reached when the type is local but already being resolved.
			// parent.Resolve throws rather than returning null when the parent has nothing.
			if (parent != null)
				return parent.Resolve(componentType);
			return null;
		}

		protected virtual IIocResolver CreateDefaultResolver()
		{
			return new DefaultIocResolver(this);
		}

		protected void AddCore(Type componentType, Type implementorType, Object instance,
														IIocResolver resolver, IocLifestyle lifestyle)
		{
			if (componentType == null)
				throw new ArgumentNullException("componentType");
			if (resolver == null)
				throw new ArgumentNullException("resolver");
			// The duplicate check runs before the disposed check, and after disposal a new
			// registration is silently dropped.
			if (_componentTypes.ContainsKey(componentType))
				throw new ArgumentException("Service already registered", "componentType");
			if (_isDisposed)
				return;
			_componentTypes.Add(componentType,
				new IocRegistration { ComponentType = componentType, ImplementorType = implementorType,
					Lifestyle = lifestyle, Resolver = resolver, Instance = instance});
		}

		protected virtual void Dispose(bool disposing)
		{
			if (_isDisposed)
				return;
			_isDisposed = true;
			if (disposing)
			{
				foreach (IocRegistration rego in _componentTypes.Values)
				{
					// The container is stored as its own instance, so it is excluded from this
					// loop.
					if (rego.Instance is IDisposable && rego.Instance != this)
						((IDisposable)rego.Instance).Dispose();
				}
				_componentTypes.Clear();
			}
		}
		#endregion

		#region IDisposable Members

		public void Dispose()
		{
			Dispose(true);
		}

		#endregion
	}
}
