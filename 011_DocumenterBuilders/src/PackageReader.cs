/*
 * Builds an OraclePackageModel for each row under the database root model cached in BeforeFetch,
 * so BeforeFetch must run before Read. When the body column is non-empty, it also builds an
 * OraclePackageBodyModel that is attached as model.Body instead of being passed to AddModel. The
 * body's text is filled in afterwards by the package body reader, which appends onto
 * Body.DefinitionText.
 */
namespace DocumenterBuilders {
  using System.Data;
  using Devart.SytaTor;
  using Devart.SytaTor.DbObjectModels;
  using Devart.SytaTor.DbObjectModels.Oracle;
  internal class PackageReader : OracleReaderBase {
    private IDbObjectModel databaseModel;
    public static string PackagesCategory = "Packages";
    public PackageReader() : base(PackagesCategory) {
    }
    public override string GetQuery(string condition) {
      return BuildQuery("Package", condition);
    }
    public override void BeforeFetch() {
      base.BeforeFetch();
      databaseModel = Context.GetRootModel(DbObjectType.Database);
    }
    public override void Read(IDataReader reader) {
      // The name has only a Name part and no Schema part.
      ObjectModelName name = new ObjectModelName(Context.NameConverter, null){Parts = { {
            "Name", reader.GetString(reader.GetOrdinal("object_name"))
          } } };
      ObjectModelName nameRef = name;
      nameRef.RootUID = nameRef.ParentUID = databaseModel.UID;
      OraclePackageModel model = new OraclePackageModel(name, GetLocation());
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
        // The body's RootUID and ParentUID are the package's UID, so the body nests under the
        // package rather than under the database.
        bodyNameRef.RootUID = bodyNameRef.ParentUID = model.UID;
        OraclePackageBodyModel body = new OraclePackageBodyModel(bodyModelName, GetLocation());
        body.Status = reader.GetString(reader.GetOrdinal("body_status"));
        body.CreateDate = reader.GetDateTime(reader.GetOrdinal("body_created"));
        body.ModifyDate = reader.GetDateTime(reader.GetOrdinal("body_last_ddl_time"));
        body.Parent = CreateObjectReference(model.Name, DbObjectType.Package);
        body.Parent.Object = model;
        model.Body = body;
      }
    }
  }
}
