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

    public string GetAlterText(IDbObject original)
    {
      return Join(GetAlterStatements(original));
    }

    public string GetCreateText()
    {
      return Join(GetCreateStatements());
    }

    public string GetDdlText(ISchemaComparisonOptions options) => GetCreateText();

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

    private static string Join(IList<string> statements)
    {
      if (statements.Count == 0)
      {
        return string.Empty;
      }
      return string.Join(";" + Environment.NewLine, statements) + ";";
    }
  }
}
