/*
 * Scripts a synonym from the target given by its ALL_SYNONYMS row. CREATE formats the target's
 * owner and name as separate identifiers and appends any database link. Because a synonym is
 * redefined with CREATE, alter returns the CREATE statement.
 */
using System.Collections.Generic;
using Devart.Shell;
using Devart.SytaTor.Utils;

namespace Devart.SytaTor.DbObjects.Oracle
{
  /// <summary>
  /// A synonym (ALL_SYNONYMS): the object it stands for, over a database link if it has one.
  /// </summary>
  public class OracleSynonym : DbObject
  {
    public OracleSynonym(IIocContainer container, string owner, string name, IDataConnectionSupport connectionSupport, IServerInformation serverInformation)
      : base(container, name, connectionSupport, serverInformation)
    {
      Owner = owner;
    }

    public override string ObjectType => "Synonym";

    public override string FullName => Owner + "." + Name;

    /// <summary>
    /// Null or empty for an unqualified target, which is then written by name alone.
    /// </summary>
    public string TableOwner { get; set; }

    public string TableName { get; set; }

    public string DbLink { get; set; }

    public override DbObject Clone()
    {
      return CopyStateTo((OracleSynonym)MemberwiseClone());
    }

    public override IList<string> GetCreateStatements()
    {
      return GetCreateStatements(null);
    }

    public override IList<string> GetCreateStatements(IOptionGroup options)
    {
      var ddl = new OracleDdlOptions(options, Container);
      // For example, owner A, name B and link L give A.B@L, with A and B passed through
      // ddl.Identifier and the link appended as it stands.
      string target = (string.IsNullOrEmpty(TableOwner) ? ddl.Identifier(TableName) : ddl.Identifier(TableOwner) + "." + ddl.Identifier(TableName))
        + (string.IsNullOrEmpty(DbLink) ? string.Empty : "@" + DbLink);
      return new List<string> { "CREATE " + (ddl.CreateOrReplace ? "OR REPLACE " : string.Empty) + "SYNONYM " + ddl.Name(Owner, Name) + " FOR " + target };
    }

    public override IList<string> GetAlterStatements(IDbObject original)
    {
      // An altered synonym is scripted as its full CREATE; OR REPLACE is added only when the
      // default options ask for it.
      return GetCreateStatements();
    }

    public override string GetDropStatement()
    {
      return GetDropStatements(null)[0];
    }

    public override IList<string> GetDropStatements(IOptionGroup options)
    {
      return new List<string> { "DROP SYNONYM " + new OracleDdlOptions(options, Container).Name(Owner, Name) };
    }

    protected override void LoadInternal()
    {
      QueryHelper.ExecuteReader(ConnectionSupport, "SELECT TABLE_OWNER, TABLE_NAME, DB_LINK FROM ALL_SYNONYMS WHERE OWNER = :owner AND SYNONYM_NAME = :name", reader =>
      {
        // With no matching row, the target properties stay null.
        if (reader.Read())
        {
          TableOwner = OracleDbObjectUtils.GetString(reader, "TABLE_OWNER");
          TableName = OracleDbObjectUtils.GetString(reader, "TABLE_NAME");
          DbLink = OracleDbObjectUtils.GetString(reader, "DB_LINK");
        }
      }, null, ("owner", Owner), ("name", Name));
    }
  }
}
