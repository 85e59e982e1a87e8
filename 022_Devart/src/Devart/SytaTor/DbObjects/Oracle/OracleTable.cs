/*
 * Reads an Oracle table from the catalog and writes its DDL. LoadInternal fills the table's
 * properties, columns, comment, constraints and indexes, and the statement methods only read what
 * it left. CREATE TABLE takes the columns and every constraint except foreign keys and NOT NULL
 * checks; NOT NULL goes into each column's own definition. Foreign keys come only from
 * GetForeignKeyStatements, so a script can add them once every table exists. Alter statements
 * compare this table with another loaded state, matching columns and constraints by name.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Devart.Shell;
using Devart.SytaTor.Utils;

namespace Devart.SytaTor.DbObjects.Oracle
{
  /// <summary>
  /// An Oracle table as the catalog gives it (ALL_TABLES, ALL_TAB_COLS, ALL_CONSTRAINTS,
  /// ALL_INDEXES, the comments), with its DDL: CREATE TABLE with its columns, NOT NULL, defaults
  /// and its primary, unique and check constraints, then its indexes and comments; its foreign
  /// keys apart (ALTER TABLE … ADD, once the tables they refer to are there).
  /// </summary>
  public class OracleTable : DbTable
  {
    /// <summary>
    /// Replaced by OracleSchema.ReadColumns in LoadInternal. CloneTo copies the list but keeps the
    /// same OracleColumn objects, so a clone and its source share them.
    /// </summary>
    private List<OracleColumn> columns = new List<OracleColumn>();
    /// <summary>
    /// The indexes ReadIndexes found; with keys false, those backing a primary or unique key are
    /// not among them.
    /// </summary>
    private List<OracleIndex> indexes = new List<OracleIndex>();

    public OracleTable(IIocContainer container, string owner, string name, IDataConnectionSupport connectionSupport, IServerInformation serverInformation)
      : base(container, owner, name, connectionSupport, serverInformation)
    {
    }

    /// <summary>
    /// A new list on each get, so adding to it changes nothing; OracleColumns gives the list
    /// itself.
    /// </summary>
    public override IList<IDbColumn> Columns => columns.Cast<IDbColumn>().ToList();

    public List<OracleColumn> OracleColumns => columns;

    public List<OracleIndex> Indexes => indexes;

    public string Tablespace { get; set; }

    /// <summary>
    /// A global temporary table: its rows last the transaction, or the session (PreserveRows).
    /// </summary>
    public bool IsTemporary { get; set; }

    public bool PreserveRows { get; set; }

    public string Comment { get; set; }

    /// <summary>
    /// Each table that another table's foreign key refers to is listed once; a key pointing back to
    /// this same table is left out, so the table never lists itself.
    /// </summary>
    public override IEnumerable<(string Owner, string Name)> ReferencedTables => Constraints.OfType<OracleForeignKey>()
      .Where(k => k.ReferencedOwner != Owner || k.ReferencedTable != Name).Select(k => (k.ReferencedOwner, k.ReferencedTable)).Distinct();

    public override DbObject CloneTo(DbDatabase database)
    {
      // A clone made for a database takes that database's name as its owner; with null it keeps
      // this owner. The column and index lists are new lists of the same objects, while each
      // constraint is copied through its own Clone.
      var clone = new OracleTable(Container, database?.Name ?? Owner, Name, ConnectionSupport, ServerInformation)
      {
        Tablespace = Tablespace,
        IsTemporary = IsTemporary,
        PreserveRows = PreserveRows,
        Comment = Comment,
        columns = new List<OracleColumn>(columns),
        indexes = new List<OracleIndex>(indexes),
        Constraints = Constraints.Select(c => c.Clone()).ToList()
      };
      return CopyStateTo(clone);
    }

    public override IList<string> GetCreateStatements()
    {
      return GetCreateStatements(null);
    }

    /// <summary>
    /// CREATE TABLE (with the constraints but foreign keys), its indexes (those of no constraint)
    /// and comments; the foreign keys are GetForeignKeyStatements'.
    /// </summary>
    public override IList<string> GetCreateStatements(IOptionGroup options)
    {
      // Every part below is built through ddl: which parts are scripted and how names are written
      // both come from it.
      var ddl = new OracleDdlOptions(options, Container);
      var statements = new List<string>();
      // Each column gets its NOT NULL check, if any, and whether a primary key holds it, so its
      // own definition can carry NOT NULL. That is why such checks are kept out of the constraint
      // lines below.
      var lines = columns.Select(c => "  " + c.GetDefinition(ddl, NotNullConstraint(c), IsKeyColumn(c))).ToList();
      // Foreign keys are left out because GetForeignKeyStatements writes them, and NOT NULL checks
      // are left out because the column lines already have them; the rest go in as the options
      // say. They follow the columns in load order: primary key, unique keys, then checks.
      lines.AddRange(Constraints.OfType<OracleConstraint>()
        .Where(c => !(c is OracleForeignKey) && !(c is OracleCheckConstraint check && check.IsNotNull) && c.IsIncluded(ddl))
        .Select(c => "  " + c.GetDefinition(ddl)));
      // Example: a temporary table with columns A and B and a primary key gives CREATE GLOBAL
      // TEMPORARY TABLE, the name, then three lines (A, B, the key) joined by a comma and a line
      // break, inside parentheses.
      string text = "CREATE " + (IsTemporary ? "GLOBAL TEMPORARY " : string.Empty) + "TABLE " + ddl.Name(Owner, Name) + " (" + Environment.NewLine
        + string.Join("," + Environment.NewLine, lines) + Environment.NewLine + ")";
      // A temporary table gets its ON COMMIT clause and never a TABLESPACE one, even when
      // Tablespace is set.
      if (IsTemporary)
      {
        text += Environment.NewLine + (PreserveRows ? "ON COMMIT PRESERVE ROWS" : "ON COMMIT DELETE ROWS");
      }
      else if (ddl.Tablespaces && !string.IsNullOrEmpty(Tablespace))
      {
        text += Environment.NewLine + "TABLESPACE " + ddl.Identifier(Tablespace);
      }
      statements.Add(text);
      if (ddl.Indexes)
      {
        // Only the indexes depend on ddl.Indexes; the comment statements below are added whatever
        // it says.
        statements.AddRange(indexes.Select(i => i.GetCreateStatement(this, ddl)));
      }
      statements.AddRange(ddl.CommentStatements(Owner, Name, Comment, columns));
      return statements;
    }

    /// <summary>
    /// ALTER TABLE … ADD CONSTRAINT of each foreign key the options script.
    /// </summary>
    public override IList<string> GetForeignKeyStatements(IOptionGroup options)
    {
      var ddl = new OracleDdlOptions(options, Container);
      // Each included foreign key becomes its own ALTER TABLE … ADD statement with the definition
      // the key gives.
      return Constraints.OfType<OracleForeignKey>().Where(k => k.IsIncluded(ddl))
        .Select(k => "ALTER TABLE " + ddl.Name(Owner, Name) + " ADD " + k.GetDefinition(ddl)).ToList();
    }

    public override IList<string> GetAlterStatements(IDbObject original)
    {
      return GetAlterStatements(original, null);
    }

    /// <summary>
    /// What turns original (another state of this table) into this one: the constraints dropped,
    /// added, enabled or disabled, columns added and dropped. The create statements with no
    /// original.
    /// </summary>
    public override IList<string> GetAlterStatements(IDbObject original, IOptionGroup options)
    {
      var before = original as OracleTable;
      // A table not created yet, or with no table to compare against, is scripted whole.
      if (IsNotCreated || before == null)
      {
        return GetCreateStatements(options);
      }
      var ddl = new OracleDdlOptions(options, Container);
      string table = "ALTER TABLE " + ddl.Name(Owner, Name);
      var statements = new List<string>();
      // Both states' constraints are matched by name only.
      List<OracleConstraint> now = Constraints.OfType<OracleConstraint>().ToList();
      List<OracleConstraint> then = before.Constraints.OfType<OracleConstraint>().ToList();
      // Constraints whose names are gone are dropped first, before any column is dropped or added.
      foreach (OracleConstraint constraint in then.Where(c => now.All(n => n.Name != c.Name)))
      {
        statements.Add(table + " DROP CONSTRAINT " + ddl.Identifier(constraint.Name));
      }
      // Columns are matched by name too: only those whose name no longer appears are dropped.
      foreach (OracleColumn column in before.columns.Where(c => columns.All(n => n.Name != c.Name)))
      {
        statements.Add(table + " DROP COLUMN " + ddl.Identifier(column.Name));
      }
      foreach (OracleColumn column in columns.Where(c => before.columns.All(n => n.Name != c.Name)))
      {
        // A new column gets the same definition as in CREATE TABLE, NOT NULL included. New columns
        // are added before the new constraints, which may use them.
        statements.Add(table + " ADD " + column.GetDefinition(ddl, NotNullConstraint(column), IsKeyColumn(column)));
      }
      // A new constraint is added with no IsIncluded check, foreign keys included. For one kept
      // under its name only Enabled is compared, which gives ENABLE or DISABLE CONSTRAINT.
      foreach (OracleConstraint constraint in now)
      {
        OracleConstraint old = then.FirstOrDefault(c => c.Name == constraint.Name);
        if (old == null)
        {
          statements.Add(table + " ADD " + constraint.GetDefinition(ddl));
        }
        else if (old.Enabled != constraint.Enabled)
        {
          statements.Add(table + (constraint.Enabled ? " ENABLE" : " DISABLE") + " CONSTRAINT " + ddl.Identifier(constraint.Name));
        }
      }
      return statements;
    }

    public override string GetDropStatement()
    {
      // The single statement GetDropStatements gives with default options.
      return GetDropStatements(null)[0];
    }

    public override IList<string> GetDropStatements(IOptionGroup options)
    {
      var ddl = new OracleDdlOptions(options, Container);
      return new List<string>
      {
        "DROP TABLE " + ddl.Name(Owner, Name) + (ddl.CascadeConstraints ? " CASCADE CONSTRAINTS" : string.Empty) + (ddl.Purge ? " PURGE" : string.Empty)
      };
    }

    protected override void LoadInternal()
    {
      // The same owner and name parameters serve every query of the load, including those in
      // ReadConstraints and ReadIndexes.
      var parameters = new[] { ("owner", (object)Owner), ("name", (object)Name) };
      QueryHelper.ExecuteReader(ConnectionSupport, "SELECT TABLESPACE_NAME, TEMPORARY, DURATION FROM ALL_TABLES WHERE OWNER = :owner AND TABLE_NAME = :name", reader =>
      {
        // With no row, the three properties keep the values they had.
        if (reader.Read())
        {
          Tablespace = OracleDbObjectUtils.GetString(reader, "TABLESPACE_NAME");
          // TEMPORARY is Y for a global temporary table. DURATION SYS$SESSION means rows last the
          // session; anything else, null included, leaves PreserveRows false.
          IsTemporary = OracleDbObjectUtils.GetString(reader, "TEMPORARY") == "Y";
          PreserveRows = OracleDbObjectUtils.GetString(reader, "DURATION") == "SYS$SESSION";
        }
      }, null, parameters);
      // ReadColumns gives a new list, so loading again replaces the columns rather than adding to
      // them.
      columns = OracleSchema.ReadColumns(ConnectionSupport, Owner, Name);
      Comment = QueryHelper.ExecuteScalar(ConnectionSupport, "SELECT COMMENTS FROM ALL_TAB_COMMENTS WHERE OWNER = :owner AND TABLE_NAME = :name", null, parameters) as string;
      // ReadIndexes finds key indexes by asking ALL_CONSTRAINTS itself, not by reading
      // Constraints.
      ReadConstraints(parameters);
      ReadIndexes(parameters);
    }

    /// <summary>
    /// The column's NOT NULL constraint, if it has one.
    /// </summary>
    private OracleCheckConstraint NotNullConstraint(OracleColumn column)
    {
      // Only the first column of a NOT NULL check is compared, and the first such check found is
      // used.
      return Constraints.OfType<OracleCheckConstraint>().FirstOrDefault(c => c.IsNotNull && c.Columns[0] == column.Name);
    }

    private bool IsKeyColumn(OracleColumn column)
    {
      // True only when a primary key holds the column; unique keys don't count.
      return Constraints.OfType<OracleUniqueKey>().Any(k => k.IsPrimaryKey && k.Columns.Contains(column.Name));
    }

    private void ReadConstraints((string, object)[] parameters)
    {
      // Built whole and only set to Constraints at the end, so a failing query leaves the old list
      // in place.
      var constraints = new List<DbConstraint>();
      // Each foreign key with the owner and name of the key it refers to (R_OWNER,
      // R_CONSTRAINT_NAME). Its table and columns are filled in after the column query.
      var references = new Dictionary<OracleForeignKey, (string Owner, string Name)>();
      // Only P, U, C and R rows are read, ordered primary, unique, check, then foreign keys, each
      // group by name; CREATE TABLE writes them in this order.
      QueryHelper.ExecuteReader(ConnectionSupport, "SELECT CONSTRAINT_NAME, CONSTRAINT_TYPE, SEARCH_CONDITION, R_OWNER, R_CONSTRAINT_NAME, DELETE_RULE, STATUS, GENERATED"
        + " FROM ALL_CONSTRAINTS WHERE OWNER = :owner AND TABLE_NAME = :name AND CONSTRAINT_TYPE IN ('P', 'U', 'C', 'R')"
        + " ORDER BY CASE CONSTRAINT_TYPE WHEN 'P' THEN 1 WHEN 'U' THEN 2 WHEN 'C' THEN 3 ELSE 4 END, CONSTRAINT_NAME", reader =>
      {
        while (reader.Read())
        {
          string name = reader.GetString(0);
          OracleConstraint constraint;
          switch (reader.GetString(1))
          {
            case "P":
            case "U":
              // P and U both become an OracleUniqueKey, told apart by IsPrimaryKey.
              constraint = new OracleUniqueKey(name, reader.GetString(1) == "P");
              break;
            case "C":
              // NOT NULL columns appear here as check constraints too; the ones IsNotNull marks
              // are those NotNullConstraint picks.
              constraint = new OracleCheckConstraint(name, OracleDbObjectUtils.GetText(reader, "SEARCH_CONDITION"));
              break;
            default:
              // Only R reaches this branch. Its referenced table stays null for now, since the row
              // only names the key it refers to.
              var key = new OracleForeignKey(name, OracleDbObjectUtils.GetString(reader, "R_OWNER"), null, OracleDbObjectUtils.GetString(reader, "DELETE_RULE"));
              references[key] = (key.ReferencedOwner, OracleDbObjectUtils.GetString(reader, "R_CONSTRAINT_NAME"));
              constraint = key;
              break;
          }
          // Anything but DISABLED counts as enabled, null included.
          constraint.Enabled = OracleDbObjectUtils.GetString(reader, "STATUS") != "DISABLED";
          // GENERATED NAME marks a name the server made rather than one given.
          constraint.IsGenerated = OracleDbObjectUtils.GetString(reader, "GENERATED") == "GENERATED NAME";
          constraints.Add(constraint);
        }
      }, null, parameters);
      QueryHelper.ExecuteReader(ConnectionSupport, "SELECT CONSTRAINT_NAME, COLUMN_NAME FROM ALL_CONS_COLUMNS WHERE OWNER = :owner AND TABLE_NAME = :name ORDER BY CONSTRAINT_NAME, POSITION", reader =>
      {
        while (reader.Read())
        {
          // Columns arrive in position order for each constraint; rows for a constraint not read
          // above find nothing and are skipped by ?..
          constraints.Find(c => c.Name == reader.GetString(0))?.Columns.Add(reader.GetString(1));
        }
      }, null, parameters);
      // A foreign key names the key it refers to: its table and columns are that key's.
      foreach (KeyValuePair<OracleForeignKey, (string Owner, string Name)> reference in references)
      {
        // One query per foreign key, by the owner and name of the key it refers to, since that key
        // may be in another schema. Each row gives the same TABLE_NAME; with no rows, table stays
        // null and no referenced columns are added.
        string table = null;
        var keyColumns = new List<string>();
        QueryHelper.ExecuteReader(ConnectionSupport, "SELECT TABLE_NAME, COLUMN_NAME FROM ALL_CONS_COLUMNS WHERE OWNER = :owner AND CONSTRAINT_NAME = :name ORDER BY POSITION", reader =>
        {
          while (reader.Read())
          {
            table = reader.GetString(0);
            keyColumns.Add(reader.GetString(1));
          }
        }, null, ("owner", reference.Value.Owner), ("name", reference.Value.Name));
        // The key is made anew because only the constructor takes the table. Name, delete rule,
        // state and columns carry over, and the new key takes the old one's place, so the order
        // stays.
        var key = new OracleForeignKey(reference.Key.Name, reference.Value.Owner, table, reference.Key.DeleteRule) { Enabled = reference.Key.Enabled, IsGenerated = reference.Key.IsGenerated };
        key.Columns.AddRange(reference.Key.Columns);
        key.ReferencedColumns.AddRange(keyColumns);
        constraints[constraints.IndexOf(reference.Key)] = key;
      }
      Constraints = constraints;
    }

    /// <summary>
    /// Rebuilds indexes from three queries: the indexes themselves, then the column expressions,
    /// then every column in position order.
    /// </summary>
    internal void ReadIndexes((string, object)[] parameters, bool keys = false)
    {
      indexes = new List<OracleIndex>();
      // A key's index is the key's own: the table's DDL makes it with the key (keys: an index's own DDL reads it too).
      QueryHelper.ExecuteReader(ConnectionSupport, "SELECT OWNER, INDEX_NAME, UNIQUENESS, INDEX_TYPE, TABLESPACE_NAME FROM ALL_INDEXES i"
        + " WHERE TABLE_OWNER = :owner AND TABLE_NAME = :name AND INDEX_TYPE NOT IN ('LOB', 'IOT - TOP')"
        + (keys ? string.Empty : " AND NOT EXISTS (SELECT 1 FROM ALL_CONSTRAINTS c WHERE c.OWNER = :owner AND c.TABLE_NAME = :name AND c.CONSTRAINT_TYPE IN ('P', 'U')"
        + " AND (c.INDEX_NAME = i.INDEX_NAME OR c.CONSTRAINT_NAME = i.INDEX_NAME))") + " ORDER BY INDEX_NAME", reader =>
      {
        while (reader.Read())
        {
          // A null INDEX_TYPE reads as empty, so the BITMAP test comes out false.
          string type = OracleDbObjectUtils.GetString(reader, "INDEX_TYPE") ?? string.Empty;
          indexes.Add(new OracleIndex(reader.GetString(0), reader.GetString(1), OracleDbObjectUtils.GetString(reader, "UNIQUENESS") == "UNIQUE",
            type.StartsWith("BITMAP", StringComparison.Ordinal), OracleDbObjectUtils.GetString(reader, "TABLESPACE_NAME")));
        }
      }, null, parameters);
      // Expression text keyed by index name and column position.
      var expressions = new Dictionary<(string, int), string>();
      QueryHelper.ExecuteReader(ConnectionSupport, "SELECT INDEX_NAME, COLUMN_POSITION, COLUMN_EXPRESSION FROM ALL_IND_EXPRESSIONS WHERE TABLE_OWNER = :owner AND TABLE_NAME = :name", reader =>
      {
        while (reader.Read())
        {
          // The position may come back as any numeric type; Convert makes it an int so the keys
          // compare.
          expressions[(reader.GetString(0), Convert.ToInt32(reader.GetValue(1), CultureInfo.InvariantCulture))] = reader.GetString(2);
        }
      }, null, parameters);
      QueryHelper.ExecuteReader(ConnectionSupport, "SELECT INDEX_NAME, COLUMN_NAME, COLUMN_POSITION, DESCEND FROM ALL_IND_COLUMNS WHERE TABLE_OWNER = :owner AND TABLE_NAME = :name"
        + " ORDER BY INDEX_NAME, COLUMN_POSITION", reader =>
      {
        while (reader.Read())
        {
          // Rows for indexes not read above, such as LOB or key indexes, find nothing and are
          // skipped.
          OracleIndex index = indexes.Find(i => i.Name == reader.GetString(0));
          if (index != null)
          {
            // ALL_IND_COLUMNS lists an expression column under a system-made name. When the same
            // index and position have an expression, its text replaces that name.
            bool isExpression = expressions.TryGetValue((index.Name, Convert.ToInt32(reader.GetValue(2), CultureInfo.InvariantCulture)), out string expression);
            // DESC in DESCEND marks a descending column.
            index.AddColumn(isExpression ? expression : reader.GetString(1), isExpression, OracleDbObjectUtils.GetString(reader, "DESCEND") == "DESC");
          }
        }
      }, null, parameters);
    }
  }
}
