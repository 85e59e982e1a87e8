namespace Devart.SytaTor.DbObjects.Oracle
{
  /// <summary>
  /// An Oracle schema object: owner, name and type ("Procedure", "PackageBody", …), on the
  /// connection it was made for.
  /// </summary>
  public class OracleDbObject : IDbObject, IConnectionProvider
  {
    public OracleDbObject(string owner, string name, string objectType)
    {
      Owner = owner;
      Name = name;
      ObjectType = objectType;
    }

    public string Owner { get; }

    public string Name { get; }

    public string ObjectType { get; }

    public IDataConnectionSupport ConnectionSupport { get; set; }

    public IDbObjectModel ModelInfo => null;

    public string FullName => Owner + "." + Name;

    public IServerInformation ServerInformation => ConnectionSupport.ServerInformation;

    public string GetDdlText(ISchemaComparisonOptions options) => OracleMetadata.GetDdl(ConnectionSupport, ObjectType, Owner, Name);
  }

  /// <summary>
  /// A package; Body is its package body, if it has one.
  /// </summary>
  public class OraclePackage : OracleDbObject
  {
    public OraclePackage(string owner, string name)
      : base(owner, name, "Package")
    {
    }

    public OracleDbObject Body { get; set; }
  }

  /// <summary>
  /// An object type; Body is its type body, if it has one.
  /// </summary>
  public class OracleObjectType : OracleDbObject
  {
    public OracleObjectType(string owner, string name)
      : base(owner, name, "ObjectType")
    {
    }

    public OracleDbObject Body { get; set; }
  }
}
