using System.Collections.Generic;

namespace Devart.SytaTor.DbObjects
{
  /// <summary>
  /// A table's constraint: its name, its columns in order and whether it is enabled.
  /// </summary>
  public abstract class DbConstraint
  {
    protected DbConstraint(string name)
    {
      Name = name;
    }

    public string Name { get; set; }

    public List<string> Columns { get; private set; } = new List<string>();

    public bool Enabled { get; set; } = true;

    /// <summary>
    /// A copy to change.
    /// </summary>
    public DbConstraint Clone()
    {
      var clone = (DbConstraint)MemberwiseClone();
      clone.Columns = new List<string>(Columns);
      return clone;
    }
  }
}
