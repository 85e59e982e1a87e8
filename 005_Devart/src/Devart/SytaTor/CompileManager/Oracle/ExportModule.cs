/*
 * Exposes the Oracle compile manager module type as this assembly's only export to the shell
 * integration.
 */
using Devart.Shell.Integration.Interfaces;
using System;
using System.Collections.Generic;

namespace Devart.SytaTor.CompileManager.Oracle
{
    public class ExportModule : IExportModule
    {
        public IEnumerable<Type> GetExports() => new[] { typeof(OracleCompileManagerModule) };
    }
}
