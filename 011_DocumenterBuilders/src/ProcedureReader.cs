/*
 * Builds an OracleProcedureModel for each row, named by the database name as Schema and by
 * object_name, with the database root model as its parent. BeforeFetch caches that root model, so
 * it must run before Read.
 */
namespace DocumenterBuilders {
  using System.Data;
  using Devart.SytaTor;
  using Devart.SytaTor.DbObjectModels;
  using Devart.SytaTor.DbObjectModels.Oracle;
  internal class ProcedureReader : OracleReaderBase {
    private IDbObjectModel databaseModel;
    public static string ProceduresCategory = "Procedures";
    public ProcedureReader() : base(ProceduresCategory) {
    }
    public override string GetQuery(string condition) {
      return BuildQuery("Procedure", condition);
    }
    public override void BeforeFetch() {
      base.BeforeFetch();
      databaseModel = Context.GetRootModel(DbObjectType.Database);
    }
    public override void Read(IDataReader reader) {
      ObjectModelName name = new ObjectModelName(Context.NameConverter, null){Parts = { {
            "Schema", databaseModel.Name
          }, { "Name", reader.GetString(reader.GetOrdinal("object_name")) } } };
      ObjectModelName nameRef = name;
      nameRef.RootUID = nameRef.ParentUID = databaseModel.UID;
      OracleProcedureModel model = new OracleProcedureModel(name, GetLocation());
      model.Status = reader.GetString(reader.GetOrdinal("status"));
      // created and last_ddl_time are read with GetDateTime directly, without a fallback for
      // missing values.
      model.CreateDate = reader.GetDateTime(reader.GetOrdinal("created"));
      model.ModifyDate = reader.GetDateTime(reader.GetOrdinal("last_ddl_time"));
      model.Parent = CreateObjectReference(databaseModel.Name, DbObjectType.Database);
      model.Parent.Object = databaseModel;
      AddModel(model);
    }
  }
}
