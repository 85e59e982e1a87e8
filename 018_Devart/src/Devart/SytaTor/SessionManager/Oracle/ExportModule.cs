/*
 * Reports two types through IExportModule, yielded lazily in order: OracleSessionManagerModule,
 * then OracleSessionManager.
 */
using System;
using System.Collections.Generic;
using Devart.Shell.Integration.Interfaces;

namespace Devart.SytaTor.SessionManager.Oracle
{
    public class ExportModule : IExportModule
    {
        /// <summary>
        /// Each enumeration reruns this iterator and yields both types again.
        /// </summary>
        public IEnumerable<Type> GetExports()
        {
            yield return typeof(OracleSessionManagerModule);
            yield return typeof(OracleSessionManager);
        }
    }
}
