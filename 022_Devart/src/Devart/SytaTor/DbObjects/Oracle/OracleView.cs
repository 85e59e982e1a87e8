/*
 * Holds an Oracle view's query text, comment and columns as LoadInternal reads them, and writes
 * its DDL from these. Every change is scripted as the whole CREATE again, so the create statements
 * also serve as the alter statements.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Devart.Shell;
using Devart.SytaTor.Utils;

namespace Devart.SytaTor.DbObjects.Oracle
{
  /// <summary>
  /// An Oracle view (ALL_VIEWS' query, its columns and comments): CREATE VIEW with its columns
  /// named, then its comments.
  /// </summary>
  public class OracleView : DbObject
  {
    /// <summary>
    /// Used for the column list of CREATE VIEW and for the column comments; ReadColumns replaces it
    /// on load.
    /// </summary>
    private List<OracleColumn> columns = new List<OracleColumn>();

    public OracleView(IIocContainer container, string owner, string name, IDataConnectionSupport connectionSupport, IServerInformation serverInformation)
      : base(container, name, connectionSupport, serverInformation)
    {
      // The base constructor takes no owner, so it is set here.
      Owner = owner;
    }

    public override string ObjectType => "View";

    public override string FullName => Owner + "." + Name;

    public string Text { get; set; }

    public string Comment { get; set; }

    public List<OracleColumn> Columns => columns;

    /// <summary>
    /// The clone's column list is a new list holding the same column objects.
    /// </summary>
    public override DbObject Clone()
    {
      return CopyStateTo(new OracleView(Container, Owner, Name, ConnectionSupport, ServerInformation)
      {
        Text = Text,
        Comment = Comment,
        columns = new List<OracleColumn>(columns)
      });
    }

    public override IList<string> GetCreateStatements()
    {
      return GetCreateStatements(null);
    }

    public override IList<string> GetCreateStatements(IOptionGroup options)
    {
      var ddl = new OracleDdlOptions(options, Container);
      // With no columns there is no list at all (V AS …); columns A and B give V (A, B).
      string names = columns.Count == 0 ? string.Empty : " (" + string.Join(", ", columns.Select(c => ddl.Identifier(c.Name))) + ")";
      var statements = new List<string>
      {
        "CREATE " + (ddl.CreateOrReplace ? "OR REPLACE " : string.Empty) + "VIEW " + ddl.Name(Owner, Name) + names + " AS" + Environment.NewLine + Text?.Trim()
      };
      statements.AddRange(ddl.CommentStatements(Owner, Name, Comment, columns));
      return statements;
    }

    /// <summary>
    /// A view is changed by making it again.
    /// </summary>
    public override IList<string> GetAlterStatements(IDbObject original)
    {
      // original is not used.
      return GetCreateStatements();
    }

    public override string GetDropStatement()
    {
      return GetDropStatements(null)[0];
    }

    public override IList<string> GetDropStatements(IOptionGroup options)
    {
      var ddl = new OracleDdlOptions(options, Container);
      return new List<string> { "DROP VIEW " + ddl.Name(Owner, Name) + (ddl.CascadeConstraints ? " CASCADE CONSTRAINTS" : string.Empty) };
    }

    protected override void LoadInternal()
    {
      // No row, or a value that is not a string, leaves Text null; the same holds for Comment
      // below.
      Text = QueryHelper.ExecuteScalar(ConnectionSupport, "SELECT TEXT FROM ALL_VIEWS WHERE OWNER = :owner AND VIEW_NAME = :name", null, ("owner", Owner), ("name", Name)) as string;
      Comment = QueryHelper.ExecuteScalar(ConnectionSupport, "SELECT COMMENTS FROM ALL_TAB_COMMENTS WHERE OWNER = :owner AND TABLE_NAME = :name", null, ("owner", Owner), ("name", Name)) as string;
      columns = OracleSchema.ReadColumns(ConnectionSupport, Owner, Name);
    }
  }
}
