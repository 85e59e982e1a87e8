using System;

namespace Devart.Shell
{
    /// <summary>
    /// What the parts resolve from: by type, by registration name, and with arguments that fill
    /// the constructor's leading parameters before the container fills the rest.
    /// </summary>
    public interface IIocContainer
    {
        T Resolve<T>();
        T Resolve<T>(string name);
        T Resolve<T>(params object[] args);
        T Resolve<T>(string name, params object[] args);
        bool IsRegistered<T>();

        /// <summary>
        /// The child container of a provider; what it lacks it takes from this one.
        /// </summary>
        IIocContainer this[Guid id] { get; }
    }

    /// <summary>
    /// Register builds a new instance on each resolve; RegisterSingletone shares one.
    /// </summary>
    public interface IIocContainerBuilder
    {
        void Register<TImplementation, TService>();
        void Register<TImplementation, TService>(string name);
        void RegisterSingletone<TImplementation, TService>();
        bool IsRegistered<T>();
        IIocContainerBuilder CreateContainer(Guid id);
    }
}
