/*
 * Lists the types this module exports to the shell, in a fixed order: the Oracle data and schema
 * comparison document factories, an IoC registration, and the data and schema compare modules.
 * They are yielded lazily, one per enumeration step.
 */
using System;
using System.Collections.Generic;
using Devart.Shell.Integration.Interfaces;
using Devart.SytaTor.Compare.UI;
using Devart.SytaTor.Oracle;

namespace Devart.SytaTor.Compare.UI.Oracle
{
    public class ExportModule : IExportModule
    {
        public IEnumerable<Type> GetExports()
        {
            yield return typeof(OracleDataComparisonDocumentFactory);
            yield return typeof(OracleSchemaComparerDocumentFactory);
            yield return typeof(IocModuleRegistration);
            yield return typeof(OracleDataCompareModule);
            yield return typeof(OracleSchemaCompareModule);
        }
    }
}
