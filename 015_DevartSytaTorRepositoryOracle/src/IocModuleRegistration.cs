/*
 * Registers the Oracle implementations with the IoC container, so that anything resolving
 * IBindingContext, IDbObjectBinder or ServerExecutor gets BindingContext, OracleDbObjectBinder or
 * OracleServerExecutor.
 */
using Devart.Shell;
using Devart.Shell.Integration;
using Devart.Shell.Integration.Interfaces;
using Devart.SytaTor.Repository.Interfaces;
using Devart.SytaTor.Repository.Describe;
using Devart.SytaTor.Repository.Oracle;

namespace Devart.SytaTor.Repository.Oracle
{
    [IocRegistration]
    internal class IocModuleRegistration : IIocModuleRegistration
    {
        public void Register(IIocContainerBuilder builder)
        {
            builder.Register<BindingContext, IBindingContext>();
            builder.Register<OracleDbObjectBinder, IDbObjectBinder>();
            builder.Register<OracleServerExecutor, ServerExecutor>();
        }
    }
}
