/*
 * Builds the instance for one container registration. A stored Instance is returned as is.
 * Otherwise the resolver picks a constructor of the implementor type whose parameters the
 * container can all resolve, resolves those parameters through the container, and invokes the
 * constructor. The chosen constructor and its parameters are cached in fields, and a Singletone
 * registration keeps the first instance it builds.
 */
using System;
using System.Reflection;

namespace Devart.IoC
{
	public class DefaultIocResolver : IIocResolver
	{
		private readonly IocContainer _container;
		/// <summary>
		/// Kept across calls and never tied to a registration. IocContainer creates a fresh
		/// resolver for each Add, so in practice the cache serves one registration.
		/// </summary>
		private ConstructorInfo _ctor;
		private ParameterInfo[] _ctorParams;

		public DefaultIocResolver(IocContainer container)
		{
			_container = container;
		}

		private bool CanResolveParametersForConstructor(ParameterInfo[] parameters)
		{
			foreach (ParameterInfo param in parameters)
			{
				if (!_container.CanResolve(param.ParameterType))
					return false;
			}
			return true;
		}

		#region IIocResolver Members

		public object Resolve(IocContainer container, IocRegistration registration)
		{
			if (registration.Instance != null)
				return registration.Instance;
			// The constructor is chosen only once, on the first call for a registration that has
			// an implementor type.
			if (_ctor == null && registration.ImplementorType != null)
			{
				_ctor = GetCtor(registration.ImplementorType, out _ctorParams);
			}

			if (_ctor == null)
				throw new ComponentNotResolvableException(registration.ComponentType);

			object[] parameters = new object[_ctorParams.Length];
			object instance;
			try
			{
				for (int i = 0; i < parameters.Length; i++)
				{
					parameters[i] = container.Resolve(_ctorParams[i].ParameterType);
				}
			}
			catch (ComponentNotFoundException)
			{
				// A parameter can pass CanResolve and still fail in Resolve. The cached
				// constructor is dropped so the recursive call chooses again from the current
				// registrations.
				_ctor = null;
				return Resolve(container, registration);
			}


			instance = _ctor.Invoke(parameters);

			// Later calls return this stored instance through the check at the top of the method.
			if (registration.Lifestyle == IocLifestyle.Singletone)
				registration.Instance = instance;
			return instance;
		}

		private ConstructorInfo GetCtor(Type type, out ParameterInfo[] parameters)
		{
			ConstructorInfo result = null;
			ConstructorInfo[] ctors = type.GetConstructors(BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic);
			// The search starts with an empty parameter list, so the first resolvable constructor
			// found is always taken.
			parameters = new ParameterInfo[0];
			foreach (ConstructorInfo ctor in ctors)
			{
				ParameterInfo[] p = ctor.GetParameters();
				// Only constructors with fewer parameters than the current best are skipped. The
				// result is the resolvable constructor with the most parameters, and a tie goes to
				// the later one. For example, with (), (A) and (A, B) where B is unresolvable, ()
				// is taken, then (A) replaces it, and (A, B) fails the check, so (A) is returned.
				if (p.Length < parameters.Length && result != null)
					continue;
				if (!CanResolveParametersForConstructor(p))
					continue;
				parameters = p;
				result = ctor;
			}
			return result;
		}

		#endregion
	}
}
