/*
 * Appends source text rows to the bodies of object types already in the ObjectType collection, and
 * creates no models of its own. Each row is matched by owner and name, with the database name used
 * when the result has no OWNER column. Because text is concatenated onto Body.DefinitionText, rows
 * for one body must arrive in source order.
 */
namespace DocumenterBuilders {
  using System.Data;
  using Devart.SytaTor;
  using Devart.SytaTor.DbObjectModels;
  using Devart.SytaTor.DbObjectModels.Oracle;
  using Devart.SytaTor.DbObjects.Oracle;
  using Devart.SytaTor.Repository;
  internal class ObjectTypeBodyReader : RepositoryObjectBase {
    private IDescribeModelCollection objectTypes;
    /// <summary>
    /// Search position kept across Read calls and passed by ref to FindByOwnerAndName.
    /// </summary>
    private int lastIndex;
    private IDbObjectModel databaseModel;
    public ObjectTypeBodyReader() : base(DbObjectType.ObjectTypeBody, "Object Type Body Source Text") {
    }
    public override void BeforeFetch() {
      base.BeforeFetch();
      objectTypes = Context.GetCollection(this, DbObjectType.ObjectType);
      databaseModel = Context.GetRootModel(DbObjectType.Database);
    }
    public override string GetQuery(string condition) {
      return BuildQuery("Object Type Body Source Text", condition);
    }
    public override void Read(IDataReader reader) {
      string name = reader.GetString(reader.GetOrdinal("NAME"));
      int ownerIndex = FindFieldIndex(reader, "OWNER");
      string owner = ownerIndex == -1 ? databaseModel.Name : reader.GetString(ownerIndex);
      OracleObjectTypeModel objectType = (object)ReaderExtensions.FindByOwnerAndName(objectTypes, owner, name, ref lastIndex) as OracleObjectTypeModel;
      // Rows whose owner and name match no collected object type are skipped.
      if ((object)objectType != null) {
        string text = objectType.Body.DefinitionText;
        text += OracleSourceObjectUtils.NormalizeSources(reader.GetString(reader.GetOrdinal("TEXT")));
        objectType.Body.SetCachedString(5, text, Cache);
      }
    }
  }
}
