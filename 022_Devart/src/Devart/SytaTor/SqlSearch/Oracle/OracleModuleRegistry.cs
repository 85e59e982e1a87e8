/*
 * Plugs the Oracle search components into the shell container. ExportModule yields two types for
 * the shell to pick up: the registration class and the Oracle search tool window.
 * IocModuleRegistration, tagged with IocRegistration, uses RegisterSingletone to bind each Oracle
 * implementation to the interface that the shared search code resolves.
 */
using Devart.SytaTor;
using Devart.SytaTor.Oracle;
using Devart.SytaTor.SqlSearch.Provider;
using Devart.Shell;
using Devart.Shell.Integration.Interfaces;
using System;
using System.Collections.Generic;

namespace Devart.SytaTor.SqlSearch.Oracle
{
  public class ExportModule : IExportModule
  {
    /// <summary>
    /// Gets the exports.
    /// </summary>
    /// <returns></returns>
    public IEnumerable<Type> GetExports()
    {
      yield return typeof(IocModuleRegistration);
      yield return typeof(OracleSearchToolWindow);
    }
  }

  /// <summary>
  /// Registers ioc modules.
  /// </summary>
  [IocRegistration]
  class IocModuleRegistration : IIocModuleRegistration
  {
    /// <summary>
    /// Registers the specified builder.
    /// </summary>
    /// <param name="builder">The builder.</param>
    public void Register(IIocContainerBuilder builder)
    {
      builder.RegisterSingletone<OracleObjectFindProvider, IDbObjectFindProvider>();
      builder.RegisterSingletone<Devart.SytaTor.Oracle.OracleSearchResultItemProvider, ISearchResultItemProvider>();
      builder.RegisterSingletone<DbObjectProvider, IDbObjectProvider>();
    }
  }
}
