/*
 * Reports through IExportModule the three types this Oracle security manager contributes to the
 * shell: its IoC registration, the security manager module and the tool window.
 */
using System;
using System.Collections.Generic;
using Devart.Shell.Integration.Interfaces;

namespace Devart.SytaTor.SecurityManager.Oracle
{
    public class ExportModule : IExportModule
    {
        public IEnumerable<Type> GetExports()
        {
            return new Type[]
            {
                typeof(IocModuleRegistration),
                typeof(Security.Oracle.OracleSecurityManagerModule),
                typeof(OracleSecurityManagerToolWindow)
            };
        }
    }
}
