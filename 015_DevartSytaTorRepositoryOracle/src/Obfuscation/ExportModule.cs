/*
 * Holds a counter class whose SomeMethod increments an internal count, and an export module whose
 * GetExports returns only IocModuleRegistration.
 */
using System;
using System.Collections.Generic;
using Devart.Shell.Integration.Interfaces;

namespace Obfuscation
{
    public class Mark
    {
        internal int count;

        public void SomeMethod()
        {
            count++;
        }
    }
}

namespace Devart.SytaTor.Repository.Oracle
{
    public class ExportModule : IExportModule
    {
        public IEnumerable<Type> GetExports() => new[]
            {
                typeof(IocModuleRegistration)
            };
    }
}
