using System;

namespace Devart.Shell
{
    /// <summary>
    /// Marks an exported IIocModuleRegistration; the shell runs its Register when its feature is
    /// available.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class IocRegistrationAttribute : Attribute
    {
        public string Feature { get; set; }
    }

    public interface IIocModuleRegistration
    {
        void Register(IIocContainerBuilder builder);
    }
}
