/*
 * Marked with IocRegistration, this class binds ISecurityManager to one shared
 * OracleSecurityManagerWrapper instance in the container builder it is handed.
 */
using Devart.Shell;
using Devart.Shell.Integration;

namespace Devart.SytaTor.SecurityManager.Oracle
{
    [IocRegistration]
    internal class IocModuleRegistration : IIocModuleRegistration
    {
        public void Register(IIocContainerBuilder builder)
        {
            builder.RegisterSingletone<OracleSecurityManagerWrapper, ISecurityManager>();
        }
    }
}
