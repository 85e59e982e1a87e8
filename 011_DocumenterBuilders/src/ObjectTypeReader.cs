/*
 * Builds an OracleObjectTypeModel for each row under the database root model cached in
 * BeforeFetch. When the body column is non-empty, it also builds an OracleTypeBodyModel parented
 * to the type. The body is attached only as model.Body and is not passed to AddModel. Its source
 * text is later appended onto Body.DefinitionText by the body source reader.
 */
namespace DocumenterBuilders {
  using System.Data;
  using Devart.SytaTor;
  using Devart.SytaTor.DbObjectModels;
  using Devart.SytaTor.DbObjectModels.Oracle;
  internal class ObjectTypeReader : OracleReaderBase {
    public static string ObjectTypesCategory = "Object Types";
    private IDbObjectModel databaseModel;
    public ObjectTypeReader() : base(ObjectTypesCategory) {
    }
    public override string GetQuery(string condition) {
      return BuildQuery("ObjectType", condition);
    }
    public override void BeforeFetch() {
      base.BeforeFetch();
      databaseModel = Context.GetRootModel(DbObjectType.Database);
    }
    public override void Read(IDataReader reader) {
      // The name has only a Name part and no Schema part.
      ObjectModelName name = new ObjectModelName(Context.NameConverter, null){Parts = { {
            "Name", reader.GetString(reader.GetOrdinal("type_name"))
          } } };
      ObjectModelName nameRef = name;
      nameRef.RootUID = nameRef.ParentUID = databaseModel.UID;
      OracleObjectTypeModel model = new OracleObjectTypeModel(name, GetLocation());
      model.Status = reader.GetString(reader.GetOrdinal("status"));
      model.CreateDate = reader.GetDateTime(reader.GetOrdinal("created"));
      model.ModifyDate = reader.GetDateTime(reader.GetOrdinal("last_ddl_time"));
      model.Parent = CreateObjectReference(databaseModel.Name, DbObjectType.Database);
      model.Parent.Object = databaseModel;
      AddModel(model);
      string bodyName = reader.GetString(reader.GetOrdinal("body"));
      // A null or empty body column leaves Body unset.
      if (!string.IsNullOrEmpty(bodyName)) {
        ObjectModelName bodyModelName = new ObjectModelName(Context.NameConverter, null){Parts = { {
              "Name", bodyName
            } } };
        ObjectModelName bodyNameRef = bodyModelName;
        // The body's RootUID and ParentUID are the type's UID, not the database's UID.
        bodyNameRef.RootUID = bodyNameRef.ParentUID = model.UID;
        OracleTypeBodyModel body = new OracleTypeBodyModel(bodyModelName, GetLocation());
        body.Status = reader.GetString(reader.GetOrdinal("body_status"));
        body.CreateDate = reader.GetDateTime(reader.GetOrdinal("body_created"));
        body.ModifyDate = reader.GetDateTime(reader.GetOrdinal("body_last_ddl_time"));
        // The body's parent reference is typed ObjectType and bound directly to the type model.
        body.Parent = CreateObjectReference(model.Name, DbObjectType.ObjectType);
        body.Parent.Object = model;
        model.Body = body;
      }
    }
  }
}
