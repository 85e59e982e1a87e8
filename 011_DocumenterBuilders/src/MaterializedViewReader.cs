/*
 * Builds an OracleMaterializedViewModel for each row, named by the inherited rootModel's name as
 * Schema and by object_name, with rootModel as its parent object. Columns shared with tables are
 * read first by ReadTableProperties. After that come the view-specific columns, some of them gated
 * by server version or by a supported-property check.
 */
namespace DocumenterBuilders {
  using System;
  using System.Data;
  using Devart.SytaTor;
  using Devart.SytaTor.DbObjectModels;
  using Devart.SytaTor.DbObjectModels.Oracle;
  internal class MaterializedViewReader : TableModelReaderBase {
    public MaterializedViewReader() : base("Materialized Views") {
    }
    public override string GetQuery(string condition) {
      return BuildQuery("MaterializedView", condition);
    }
    public override void Read(IDataReader reader) {
      ObjectModelName name = new ObjectModelName(Context.NameConverter, null){Parts = { {
            "Schema", rootModel.Name
          }, { "Name", reader.GetString(reader.GetOrdinal("object_name")) } } };
      ObjectModelName nameRef = name;
      nameRef.RootUID = nameRef.ParentUID = rootModel.UID;
      OracleMaterializedViewModel model = new OracleMaterializedViewModel(name, GetLocation());
      ReadTableProperties(reader, model);
      string query = reader.GetString(reader.GetOrdinal("QUERY"));
      // The defining query is stored through SetCachedString with the reader's Cache instead of
      // being assigned to a plain property.
      model.SetCachedString(5, query, Cache);
      model.BuildMode = reader.GetString(reader.GetOrdinal("BUILD_MODE"));
      model.Error = reader.GetInt32(reader.GetOrdinal("ERROR"));
      model.FastRefreshable = reader.GetString(reader.GetOrdinal("FAST_REFRESHABLE"));
      // The value is read as an object so that DBNull can leave LastRefreshDate unset.
      object value = reader.GetValue(reader.GetOrdinal("LAST_REFRESH_DATE"));
      if (value != DBNull.Value) {
        model.LastRefreshDate = Convert.ToDateTime(value);
      }
      model.LastRefreshType = reader.GetString(reader.GetOrdinal("LAST_REFRESH_TYPE"));
      model.MasterRollbackSegment = reader.GetString(reader.GetOrdinal("MASTER_ROLLBACK_SEG"));
      model.Next = reader.GetString(reader.GetOrdinal("NEXT")).Trim();
      // A trimmed value that equals the literal text "null" (matched case-sensitively) is stored
      // as an empty string. For example, "null " becomes "".
      if (!string.IsNullOrEmpty(model.Next) && string.Equals(model.Next, "null", StringComparison.InvariantCulture)) {
        model.Next = string.Empty;
      }
      // UNKNOWN_PREBUILT is read only for a ServerVersionNumber of 100000 or more; below that,
      // IsRebuilt is not assigned.
      if (Context.ServerInfo.ServerVersionNumber >= 100000) {
        model.IsRebuilt = reader.GetString(reader.GetOrdinal("UNKNOWN_PREBUILT")).ToUpperInvariant() == "Y";
      }
      model.RefreshMethod = reader.GetString(reader.GetOrdinal("REFRESH_METHOD"));
      model.RefreshMode = reader.GetString(reader.GetOrdinal("REFRESH_MODE"));
      model.RefreshType = reader.GetString(reader.GetOrdinal("refresh_type"));
      int startWithIndex = reader.GetOrdinal("START_WITH");
      // A null START_WITH is stored explicitly as DateTime.MinValue.
      if (reader.IsDBNull(startWithIndex)) {
        model.StartWith = DateTime.MinValue;
      } else {
        model.StartWith = reader.GetDateTime(startWithIndex);
      }
      model.RewriteCapability = reader.GetString(reader.GetOrdinal("REWRITE_CAPABILITY"));
      model.RewriteEnabled = reader.GetString(reader.GetOrdinal("REWRITE_ENABLED")).ToUpperInvariant() == "Y";
      if (Context.ServerInfo.IsPropertySupported("SupportsOnQueryComputation")) {
        model.OnQueryComputation = reader.GetString(reader.GetOrdinal("ON_QUERY_COMPUTATION")).ToUpper() == "Y";
      }
      // A null STALE_SINCE leaves StaleSince unset, and so does a server without the property.
      if (Context.ServerInfo.IsPropertySupported("SupportsMViewStaleSince")) {
        value = reader.GetValue(reader.GetOrdinal("STALE_SINCE"));
        if (value != DBNull.Value) {
          model.StaleSince = (DateTime)value;
        }
      }
      model.Staleness = reader.GetString(reader.GetOrdinal("STALENESS"));
      model.IsUpdatable = reader.GetString(reader.GetOrdinal("UPDATABLE")).ToUpperInvariant() == "Y";
      model.UpdateLog = reader.GetString(reader.GetOrdinal("UPDATE_LOG"));
      if (Context.ServerInfo.IsPropertySupported("SupportsMViewIndex")) {
        // USE_NO_INDEX is a negative flag, so "N" means an index is used; without the property,
        // IsUseIndex defaults to true.
        model.IsUseIndex = reader.GetString(reader.GetOrdinal("USE_NO_INDEX")).ToUpperInvariant() == "N";
      } else {
        model.IsUseIndex = true;
      }
      model.Parent = CreateObjectReference(rootModel.Name, DbObjectType.Database);
      // The parent reference is bound directly to rootModel, so it needs no lookup by name.
      model.Parent.Object = rootModel;
      AddModel(model);
    }
  }
}
