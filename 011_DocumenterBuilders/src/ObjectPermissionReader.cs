/*
 * Reads object-level grants for users or for roles, depending on the ownerType given to the
 * constructor, which also chooses the category name. Each row becomes a GRANT
 * OraclePermissionModel whose owner is the grantee. Its target is a reference chain that ends at
 * the grantor, typed as Database. A column grant adds one more link to this chain: column, then
 * table typed Unknown, then grantor. Every permission hangs under the server root model cached in
 * BeforeFetch, so BeforeFetch must run before Read.
 */
namespace DocumenterBuilders {
  using System;
  using System.Data;
  using Devart.SytaTor;
  using Devart.SytaTor.DbObjectModels;
  using Devart.SytaTor.DbObjectModels.Oracle;
  internal class ObjectPermissionReader : OracleReaderBase {
    private DbObjectType ownerType;
    private IDbObjectModel serverModel;
    /// <summary>
    /// Any ownerType other than User selects the role category.
    /// </summary>
    public ObjectPermissionReader(DbObjectType ownerType) : base(ownerType == DbObjectType.User ? "User Object Permissions" : "Role Object Permissions") {
      this.ownerType = ownerType;
    }
    public override string GetQuery(string condition) {
      return BuildQuery(Name, condition);
    }
    public override void BeforeFetch() {
      base.BeforeFetch();
      serverModel = Context.GetRootModel(DbObjectType.Server);
    }
    public override void Read(IDataReader reader) {
      OraclePermissionModel permission = new OraclePermissionModel(new ObjectModelName(Context.NameConverter, null), GetLocation());
      permission.PermissionType = "GRANT";
      permission.Action = reader.GetString(reader.GetOrdinal("privilege"));
      // grantable is compared with "YES" case-insensitively to set AdminOption.
      permission.AdminOption = reader.GetString(reader.GetOrdinal("grantable")).Equals("YES", StringComparison.OrdinalIgnoreCase);
      string grantee = reader.GetString(reader.GetOrdinal("grantee"));
      permission.Owner = CreateObjectReference(grantee, ownerType, DbObjectReferenceType.Product);
      string objectType = reader.GetString(reader.GetOrdinal("object_type"));
      if (objectType.Equals("column", StringComparison.OrdinalIgnoreCase)) {
        string columnName = reader.GetString(reader.GetOrdinal("COLUMN_NAME"));
        permission.Target = CreateObjectReference(columnName, DbObjectType.Column);
        string tableName = reader.GetString(reader.GetOrdinal("TABLE_NAME"));
        // The table level is typed Unknown because the row gives only its name.
        permission.Target.Parent = CreateObjectReference(tableName, DbObjectType.Unknown);
        string grantor = reader.GetString(reader.GetOrdinal("grantor"));
        permission.Target.Parent.Parent = CreateObjectReference(grantor, DbObjectType.Database);
      } else {
        string objectName = reader.GetString(reader.GetOrdinal("TABLE_NAME"));
        // Non-column grants use TABLE_NAME as the object's name whatever the object type;
        // GetObjectType maps that type.
        permission.Target = CreateObjectReference(objectName, GetObjectType(objectType));
        string objectGrantor = reader.GetString(reader.GetOrdinal("grantor"));
        permission.Target.Parent = CreateObjectReference(objectGrantor, DbObjectType.Database);
      }
      permission.RootUID = permission.ParentUID = serverModel.UID;
      // The parent is an unnamed reference typed only as Server; the link to the actual server
      // model comes from the UIDs set above.
      permission.Parent = new DbObjectReference(){ObjectType = DbObjectType.Server};
      AddModel(permission);
    }
    /// <summary>
    /// Matches the listed type names case-insensitively. Spaces are removed only for the
    /// materialized view check, so "MATERIALIZED VIEW" maps to MaterializedView. Any unlisted name
    /// returns Unknown.
    /// </summary>
    private DbObjectType GetObjectType(string objectType) {
      if (string.Equals(objectType, "Table", StringComparison.OrdinalIgnoreCase)) {
        return DbObjectType.Table;
      }
      if (string.Equals(objectType, "View", StringComparison.OrdinalIgnoreCase)) {
        return DbObjectType.View;
      }
      if (string.Equals(objectType, "Package", StringComparison.OrdinalIgnoreCase)) {
        return DbObjectType.Package;
      }
      if (string.Equals(objectType, "Function", StringComparison.OrdinalIgnoreCase)) {
        return DbObjectType.Function;
      }
      if (string.Equals(objectType, "Procedure", StringComparison.OrdinalIgnoreCase)) {
        return DbObjectType.Procedure;
      }
      if (string.Equals(objectType, "Sequence", StringComparison.OrdinalIgnoreCase)) {
        return DbObjectType.Sequence;
      }
      if (string.Equals(objectType.Replace(" ", string.Empty), "MaterializedView", StringComparison.OrdinalIgnoreCase)) {
        return DbObjectType.MaterializedView;
      }
      if (string.Equals(objectType, "Type", StringComparison.OrdinalIgnoreCase)) {
        return DbObjectType.Type;
      }
      if (string.Equals(objectType, "Synonym", StringComparison.OrdinalIgnoreCase)) {
        return DbObjectType.Synonym;
      }
      return DbObjectType.Unknown;
    }
  }
}
