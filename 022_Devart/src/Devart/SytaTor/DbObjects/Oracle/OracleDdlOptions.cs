using System.Collections.Generic;
using System.Linq;
using Devart.Shell;

namespace Devart.SytaTor.DbObjects.Oracle
{
  /// <summary>
  /// The script options the Oracle DDL reads, from an option group (a DDL options group, or the
  /// comparison options made of one: a name of either, its default when the group has neither),
  /// and names as that DDL writes them.
  /// </summary>
  public class OracleDdlOptions
  {
    private readonly IOptionGroup options;
    private readonly ISchemaObjectNameConverter converter;

    public OracleDdlOptions(IOptionGroup options, IIocContainer container)
    {
      this.options = options;
      converter = container.Resolve<ISchemaObjectNameConverter>();
    }

    /// <summary>
    /// Names are qualified by their schema.
    /// </summary>
    public bool UseSchemaNamePrefix => Get("UseSchemaNamePrefix", true);

    /// <summary>
    /// Every name is quoted, not only those that need it.
    /// </summary>
    public bool QuoteObjectNames => Get("QuoteObjectNames", false);

    public bool PrimaryKeys => Include("IncludeConstraints", "IgnorePrimaryKeys");

    public bool UniqueConstraints => Include("IncludeConstraints", "IgnoreUniqueConstraints");

    public bool CheckConstraints => Include("IncludeConstraints", "IgnoreCheckConstraints");

    public bool ForeignKeys => Include("IncludeConstraints", "IgnoreForeignKeys");

    public bool NotNullConstraints => Include("IncludeConstraints", "IgnoreNotNullConstraints");

    public bool ColumnDefaults => !Get("IgnoreColumnDefaultValues", false);

    public bool Indexes => Get("IncludeIndexes", true);

    public bool Comments => Get("IncludeComments", true);

    public bool Tablespaces => Get("IncludeTablespaces", true);

    /// <summary>
    /// A package or type is scripted with its body.
    /// </summary>
    public bool Bodies => Get("IncludeBodies", true);

    public bool CreateOrReplace => Get("UseCreateOrReplace", false);

    public bool CascadeConstraints => Get("IncludeCascadeConstraints", false);

    public bool Purge => Get("IncludePurge", false);

    /// <summary>
    /// A table is scripted with its DML triggers.
    /// </summary>
    public bool DmlTriggers => Get("IncludeDMLTriggers", false);

    /// <summary>
    /// The object's name as DDL writes it: in its schema as the options have it, each part quoted
    /// where it needs it (or always).
    /// </summary>
    public string Name(string owner, string name)
    {
      return UseSchemaNamePrefix && !string.IsNullOrEmpty(owner) ? Identifier(owner) + "." + Identifier(name) : Identifier(name);
    }

    /// <summary>
    /// A name of the catalog (a column's, a constraint's) as DDL writes it.
    /// </summary>
    public string Identifier(string name)
    {
      return QuoteObjectNames ? "\"" + name + "\"" : converter.Validate(name, ValidateOptions.IdentifierQuoting | ValidateOptions.UseLocalName, null);
    }

    /// <summary>
    /// The text as a string literal.
    /// </summary>
    public string Literal(string text)
    {
      return "'" + converter.DoubleStringQuote(text) + "'";
    }

    /// <summary>
    /// COMMENT ON of a table or view and of its columns that have comments (none unless the
    /// options take comments).
    /// </summary>
    public IEnumerable<string> CommentStatements(string owner, string name, string comment, IEnumerable<OracleColumn> columns)
    {
      if (!Comments)
      {
        yield break;
      }
      if (!string.IsNullOrEmpty(comment))
      {
        yield return "COMMENT ON TABLE " + Name(owner, name) + " IS " + Literal(comment);
      }
      foreach (OracleColumn column in columns.Where(c => !string.IsNullOrEmpty(c.Comment)))
      {
        yield return "COMMENT ON COLUMN " + Name(owner, name) + "." + Identifier(column.Name) + " IS " + Literal(column.Comment);
      }
    }

    private bool Get(string name, bool defaultValue)
    {
      return SytaTorUtils.GetOptionValue(options, name, defaultValue);
    }

    private bool Include(string include, string ignore)
    {
      if (options != null && options.IsOptionSupported(include))
      {
        return Get(include, true);
      }
      return !Get(ignore, false);
    }
  }
}
