/*
 * Wraps one schema index as an object that can be scripted on its own. Loading finds the owning
 * table in ALL_INDEXES, has that table read its indexes, and keeps the matching one. The CREATE
 * text therefore comes from the table's index model, not from a query of its own. DROP is built
 * from owner and name alone and needs no loading.
 */
using System.Collections.Generic;
using Devart.Shell;
using Devart.SytaTor.Utils;

namespace Devart.SytaTor.DbObjects.Oracle
{
  /// <summary>
  /// An index as an object of its schema (ALL_INDEXES), as Generate Script As reads it: its
  /// table's OracleIndex (a key's one too), whose CREATE INDEX it gives, and DROP INDEX.
  /// </summary>
  public class OracleIndexObject : DbObject
  {
    public OracleIndexObject(IIocContainer container, string owner, string name, IDataConnectionSupport connectionSupport, IServerInformation serverInformation)
      : base(container, name, connectionSupport, serverInformation)
    {
      Owner = owner;
    }

    public override string ObjectType => "Index";

    public override string FullName => Owner + "." + Name;

    public OracleTable Table { get; private set; }

    public OracleIndex Index { get; private set; }

    public override DbObject Clone()
    {
      // MemberwiseClone is shallow, so the clone shares the Table and Index references with the
      // original; CopyStateTo then carries over the base state.
      return CopyStateTo((OracleIndexObject)MemberwiseClone());
    }

    public override IList<string> GetCreateStatements()
    {
      return GetCreateStatements(null);
    }

    public override IList<string> GetCreateStatements(IOptionGroup options)
    {
      // Index and Table are set only by LoadInternal, so this needs a loaded object.
      return new List<string> { Index.GetCreateStatement(Table, new OracleDdlOptions(options, Container)) };
    }

    public override IList<string> GetAlterStatements(IDbObject original)
    {
      // An index has no in-place change here: an altered index is given as its full CREATE
      // statement.
      return GetCreateStatements();
    }

    public override string GetDropStatement()
    {
      return GetDropStatements(null)[0];
    }

    public override IList<string> GetDropStatements(IOptionGroup options)
    {
      return new List<string> { "DROP INDEX " + new OracleDdlOptions(options, Container).Name(Owner, Name) };
    }

    protected override void LoadInternal()
    {
      QueryHelper.ExecuteReader(ConnectionSupport, "SELECT TABLE_OWNER, TABLE_NAME FROM ALL_INDEXES WHERE OWNER = :owner AND INDEX_NAME = :name", reader =>
      {
        if (reader.Read())
        {
          Table = new OracleTable(Container, reader.GetString(0), reader.GetString(1), ConnectionSupport, ServerInformation);
        }
      }, null, ("owner", Owner), ("name", Name));
      Table.ReadIndexes(new[] { ("owner", (object)Table.Owner), ("name", (object)Table.Name) }, true);
      // The match uses both owner and name, because an index can belong to a schema other than its
      // table's.
      Index = Table.Indexes.Find(i => i.Owner == Owner && i.Name == Name);
    }
  }
}
