/*
 * Tells the shell which types this Oracle profiler module exports: its container registration, its
 * option group and control, and its user settings provider.
 */
using System;
using System.Collections.Generic;
using Devart.Shell.Integration.Interfaces;

namespace Devart.SytaTor.QueryProfiler.Oracle
{
  public class ExportModule : IExportModule
  {
    public IEnumerable<Type> GetExports()
    {
      return (IEnumerable<Type>) new Type[4]
      {
        typeof (IocModuleRegistration),
        typeof (OracleProfilerOptionGroup),
        typeof (OracleProfilerOptionsControl),
        typeof (ProfilerUserSettingsProvider)
      };
    }
  }
}
