/*
 * Registers a service under an interface type, either by a type or by an existing instance.
 */
namespace Devart.Shell.Integration.Interfaces
{
    public interface IServicesIntegration
    {
        void RegisterService<TInterface, TService>();
        void RegisterService<TInterface>(object instance);
    }
}
