/*
 * Exposes the Oracle data export and import command-line providers and the container registration
 * to the shell as one list of exported types.
 */
using Devart.Shell.Integration.Interfaces;
using System;
using System.Collections.Generic;

#nullable disable
namespace Devart.SytaTor.DataExportImport.Oracle
{
  public class ExportModule : IExportModule
  {
    public IEnumerable<Type> GetExports()
    {
      return (IEnumerable<Type>) new Type[3]
      {
        typeof (OracleDataExportCommandLineProvider),
        typeof (OracleDataImportCommandLineProvider),
        typeof (IocModuleRegistration)
      };
    }
  }
}
