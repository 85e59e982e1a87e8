/*
 * Extends IocContainer with child containers per Guid, named registrations, and resolution with
 * constructor arguments supplied by the caller. Every Register call records the implementation
 * type in _implementors, keyed by service and name, so Build can find it again. A Resolve with no
 * name and no arguments goes straight to the base container. Otherwise Build checks this
 * container's table, walks up through ShellIocContainer parents, and constructs the type itself
 * when arguments are given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Devart.IoC;
using Devart.Shell.Integration.Interfaces;

namespace Devart.Shell
{
    /// <summary>
    /// The program's container, built on Devart.IoC.IocContainer. Named registrations live in an
    /// inner container per name whose parent is this one, so their dependencies resolve here.
    /// </summary>
    public class ShellIocContainer : IocContainer, IIocContainer, IIocContainerBuilder, IServicesIntegration
    {
        /// <summary>
        /// Child containers by id, each created once and then reused; access is under a lock in
        /// CreateContainer.
        /// </summary>
        private readonly Dictionary<Guid, ShellIocContainer> _children = new Dictionary<Guid, ShellIocContainer>();
        /// <summary>
        /// One inner container per registration name, with this container as its parent.
        /// </summary>
        private readonly Dictionary<string, IocContainer> _named = new Dictionary<string, IocContainer>();
        /// <summary>
        /// Implementation type by service and name, with a null name for unnamed registrations; a
        /// later registration for the same key replaces the earlier one.
        /// </summary>
        private readonly Dictionary<(Type, string), Type> _implementors = new Dictionary<(Type, string), Type>();

        public ShellIocContainer() : this(null)
        {
        }

        public ShellIocContainer(ShellIocContainer parent) : base(parent)
        {
            // The parts' components take the container as IIocContainer.
            Add(typeof(IIocContainer), this);
        }

        /// <summary>
        /// Returns the same child as CreateContainer, creating it on first use.
        /// </summary>
        public IIocContainer this[Guid id] => (ShellIocContainer)CreateContainer(id);

        public IIocContainerBuilder CreateContainer(Guid id)
        {
            lock (_children)
            {
                if (!_children.TryGetValue(id, out ShellIocContainer child))
                    _children.Add(id, child = new ShellIocContainer(this));
                return child;
            }
        }

        public void Register<TImplementation, TService>()
        {
            // Transient: each resolve builds a new instance.
            Add(typeof(TService), typeof(TImplementation), IocLifestyle.Transient);
            _implementors[(typeof(TService), null)] = typeof(TImplementation);
        }

        public void Register<TImplementation, TService>(string name)
        {
            if (!_named.TryGetValue(name, out IocContainer named))
                _named.Add(name, named = new IocContainer(this));
            named.Add(typeof(TService), typeof(TImplementation), IocLifestyle.Transient);
            _implementors[(typeof(TService), name)] = typeof(TImplementation);
        }

        public void RegisterSingletone<TImplementation, TService>()
        {
            Add(typeof(TService), typeof(TImplementation), IocLifestyle.Singletone);
            _implementors[(typeof(TService), null)] = typeof(TImplementation);
        }

        /// <summary>
        /// RegisterService records nothing in _implementors. A Resolve with arguments therefore
        /// reaches such a service only through the CanResolve fallback in Build, which ignores the
        /// arguments.
        /// </summary>
        public void RegisterService<TInterface, TService>() => Add(typeof(TInterface), typeof(TService));

        public void RegisterService<TInterface>(object instance) => Add(typeof(TInterface), instance);

        public bool IsRegistered<T>() => CanResolve(typeof(T));

        public T Resolve<T>(string name) => Resolve<T>(name, new object[0]);

        public T Resolve<T>(params object[] args) => Resolve<T>(null, args);

        public T Resolve<T>(string name, params object[] args)
        {
            // Unnamed, argument-free requests skip Build entirely.
            if (name == null && (args == null || args.Length == 0))
                return base.Resolve<T>();
            return (T)Build(typeof(T), name, args ?? new object[0]);
        }

        private object Build(Type service, string name, object[] args)
        {
            if (_implementors.TryGetValue((service, name), out Type implementor))
            {
                // This point is reached with no arguments only for a named request, so _named has
                // an entry for the name.
                if (args.Length == 0)
                    return _named[name].Resolve(service);
                // With arguments, the type is built here by Construct whatever its lifestyle, so
                // each call yields a new instance.
                return Construct(service, implementor, args);
            }
            // The parent is searched before this container's own plain registrations; only a root
            // container falls back to CanResolve.
            if (parent is ShellIocContainer shellParent)
                return shellParent.Build(service, name, args);
            if (name == null && CanResolve(service))
                return Resolve(service);
            // A named request that no container along the chain registered ends here.
            throw new ComponentNotFoundException(service);
        }

        /// <summary>
        /// The arguments fill the parameters they fit, in order; the container fills the others.
        /// The constructor with the most parameters that takes every argument wins.
        /// </summary>
        private object Construct(Type service, Type implementor, object[] args)
        {
            const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
            // Longest constructors come first. For example, with the argument "x", a constructor
            // (string, ILog) is tried before (string) and wins when ILog resolves.
            foreach (ConstructorInfo ctor in implementor.GetConstructors(flags).OrderByDescending(c => c.GetParameters().Length))
            {
                ParameterInfo[] parameters = ctor.GetParameters();
                object[] values = new object[parameters.Length];
                int next = 0;
                bool bound = true;
                for (int i = 0; i < parameters.Length && bound; i++)
                {
                    Type type = parameters[i].ParameterType;
                    // Arguments are used in order: a null fits any reference-type parameter, and
                    // once a parameter is filled from the container, the next argument can only go
                    // to a later parameter.
                    if (next < args.Length && (args[next] == null ? !type.IsValueType : type.IsInstanceOfType(args[next])))
                        values[i] = args[next++];
                    else if (CanResolve(type))
                        values[i] = Resolve(type);
                    else
                        bound = false;
                }
                // Every argument must be used; for example, two arguments against a one-parameter
                // constructor skip that constructor.
                if (bound && next == args.Length)
                    return ctor.Invoke(values);
            }
            throw new ComponentNotResolvableException(service);
        }
    }
}
