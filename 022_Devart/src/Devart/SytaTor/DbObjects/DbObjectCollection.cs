using System;
using System.Collections;
using System.Collections.Generic;

namespace Devart.SytaTor.DbObjects
{
  /// <summary>
  /// The objects of one type (ItemType: "User", "DatabaseRole", "Profile"), read by the loader
  /// the first time they are asked for.
  /// </summary>
  public class DbObjectCollection : IDbObjectCollection, IEnumerable<IDbObject>, IContainerObject
  {
    private readonly Func<IEnumerable<DbObject>> loader;
    private readonly List<DbObject> items = new List<DbObject>();
    private bool childrenCreated;

    public DbObjectCollection(IDbObject ownerObject, string itemType, IServerInformation serverInformation, Func<IEnumerable<DbObject>> loader)
    {
      OwnerObject = ownerObject;
      ItemType = itemType;
      ServerInformation = serverInformation;
      this.loader = loader;
    }

    public IDbObject OwnerObject { get; }

    public string ItemType { get; }

    /// <summary>
    /// The folder's display name (GlossaryRes.Tables, …).
    /// </summary>
    public string Name { get; set; }

    public IServerInformation ServerInformation { get; }

    public bool ChildrenCreated => childrenCreated;

    public int Count
    {
      get
      {
        CreateChildren();
        return items.Count;
      }
    }

    public DbObject this[int index]
    {
      get
      {
        CreateChildren();
        return items[index];
      }
    }

    /// <summary>
    /// The object of that name; null when there is none.
    /// </summary>
    public DbObject this[string name]
    {
      get
      {
        CreateChildren();
        return items.Find(item => item.Name == name);
      }
    }

    /// <summary>
    /// Reads the objects, unless they were read already.
    /// </summary>
    public void CreateChildren()
    {
      if (childrenCreated)
      {
        return;
      }
      items.AddRange(loader());
      childrenCreated = true;
    }

    /// <summary>
    /// Forgets the objects: the next use reads them again.
    /// </summary>
    public void Refresh()
    {
      items.Clear();
      childrenCreated = false;
    }

    public void Add(DbObject item)
    {
      CreateChildren();
      items.Add(item);
    }

    public void Remove(DbObject item)
    {
      CreateChildren();
      items.Remove(item);
    }

    public IEnumerator<IDbObject> GetEnumerator()
    {
      CreateChildren();
      return ((IEnumerable<IDbObject>)items).GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
  }
}
