using System.Collections.Generic;
using System.Linq;
using Devart.Shell;
using Devart.SytaTor.Data;

namespace Devart.SytaTor.DbObjects.Oracle
{
  /// <summary>
  /// The users and roles granted privileges on a schema's objects, with their grants read (the
  /// DBA_ views: a DBA's connection).
  /// </summary>
  internal class OracleDbSecurityDescriber : IDbSecurityDescriber
  {
    private readonly IIocContainer container;
    private readonly IDataConnectionSupport connectionSupport;

    public OracleDbSecurityDescriber(IIocContainer container, IDataConnectionSupport connectionSupport)
    {
      this.container = container;
      this.connectionSupport = connectionSupport;
    }

    /// <summary>
    /// The grants are read on connections of their own, not on the command's, whose reader may be
    /// open.
    /// </summary>
    public IList<DbPrincipal> Describe(string database, IDbCommandExtension command)
    {
      var schema = new OracleSchema(container, database, connectionSupport, connectionSupport.ServerInformation);
      return schema.DescribeGroup("User").Concat(schema.DescribeGroup("DatabaseRole")).Cast<DbPrincipal>().ToList();
    }
  }
}
