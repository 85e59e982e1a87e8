using System;
using System.Collections.Generic;
using Devart.Shell;

namespace Devart.SytaTor.DbObjects
{
  /// <summary>
  /// A server-level object of the Security Manager (user, role, profile): read from the catalog by
  /// Load, edited on a Clone, and written as the DDL that turns the loaded object into the edited
  /// one.
  /// </summary>
  public abstract class DbObject : IDbObject
  {
    private static readonly System.Text.RegularExpressions.Regex PlSqlUnit = new System.Text.RegularExpressions.Regex(
      @"^\s*CREATE\s+(OR\s+REPLACE\s+)?((NON)?EDITIONABLE\s+)?(PROCEDURE|FUNCTION|PACKAGE|TRIGGER|TYPE)\b", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

    private bool isLoaded;

    protected DbObject(IIocContainer container, string name, IDataConnectionSupport connectionSupport, IServerInformation serverInformation)
    {
      Container = container;
      Name = name;
      ConnectionSupport = connectionSupport;
      ServerInformation = serverInformation;
    }

    public IIocContainer Container { get; }

    public virtual string Name { get; set; }

    /// <summary>
    /// "User", "DatabaseRole" or "Profile".
    /// </summary>
    public abstract string ObjectType { get; }

    public virtual string FullName => Name;

    /// <summary>
    /// The schema of a schema object; null for a server-level one.
    /// </summary>
    public virtual string Owner { get; set; }

    public IDbObjectModel ModelInfo => null;

    public IDataConnectionSupport ConnectionSupport { get; }

    public IServerInformation ServerInformation { get; }

    /// <summary>
    /// True for an object made by New until it is applied: it has nothing to read and is created,
    /// not altered.
    /// </summary>
    public bool IsNotCreated { get; set; }

    public bool IsLoaded => isLoaded;

    /// <summary>
    /// Reads the object's properties and grants from the catalog, once.
    /// </summary>
    public void Load()
    {
      if (IsNotCreated || isLoaded)
      {
        return;
      }
      LoadInternal();
      isLoaded = true;
    }

    /// <summary>
    /// Forgets what was read: the next Load reads again.
    /// </summary>
    public void Refresh()
    {
      isLoaded = false;
    }

    /// <summary>
    /// A deep copy: what the editors change is copied, so the copy can be edited and compared
    /// with this one.
    /// </summary>
    public abstract DbObject Clone();

    /// <summary>
    /// The statements that create the object, then grant what it holds.
    /// </summary>
    public abstract IList<string> GetCreateStatements();

    /// <summary>
    /// The statements that turn original into this object; the create statements for a new
    /// object or with no original.
    /// </summary>
    public abstract IList<string> GetAlterStatements(IDbObject original);

    public abstract string GetDropStatement();

    /// <summary>
    /// The statements that create the object as the options have it (schema prefixes, what a
    /// table takes with it, …); the options' defaults with none.
    /// </summary>
    public virtual IList<string> GetCreateStatements(IOptionGroup options)
    {
      return GetCreateStatements();
    }

    /// <summary>
    /// The statements that turn original into this object, as the options have them.
    /// </summary>
    public virtual IList<string> GetAlterStatements(IDbObject original, IOptionGroup options)
    {
      return GetAlterStatements(original);
    }

    /// <summary>
    /// The statements that drop the object, as the options have them.
    /// </summary>
    public virtual IList<string> GetDropStatements(IOptionGroup options)
    {
      return new List<string> { GetDropStatement() };
    }

    public string GetAlterText(IDbObject original)
    {
      return Join(GetAlterStatements(original));
    }

    public string GetAlterText(IDbObject original, IOptionGroup options)
    {
      return Join(GetAlterStatements(original, options));
    }

    public string GetCreateText()
    {
      return Join(GetCreateStatements());
    }

    public string GetDdlText(ISchemaComparisonOptions options) => Join(GetCreateStatements(options));

    /// <summary>
    /// The statements as a script: each ends with ";", a PL/SQL unit (CREATE … PROCEDURE,
    /// FUNCTION, PACKAGE, TRIGGER, TYPE) with a line "/".
    /// </summary>
    public static string Join(IList<string> statements)
    {
      var text = new System.Text.StringBuilder();
      foreach (string statement in statements)
      {
        if (text.Length > 0)
        {
          text.Append(Environment.NewLine);
        }
        text.Append(statement.TrimEnd()).Append(IsPlSqlUnit(statement) ? Environment.NewLine + "/" : ";");
      }
      return text.ToString();
    }

    /// <summary>
    /// Whether the statement creates stored code, which a script ends with "/".
    /// </summary>
    public static bool IsPlSqlUnit(string statement)
    {
      return PlSqlUnit.IsMatch(statement);
    }

    /// <summary>
    /// Reads the object's own rows from the catalog.
    /// </summary>
    protected abstract void LoadInternal();

    /// <summary>
    /// Gives the copy this object's state (new, loaded).
    /// </summary>
    protected T CopyStateTo<T>(T clone) where T : DbObject
    {
      clone.IsNotCreated = IsNotCreated;
      clone.isLoaded = isLoaded;
      return clone;
    }
  }
}
