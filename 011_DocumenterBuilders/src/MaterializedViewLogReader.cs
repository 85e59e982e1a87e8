/*
 * Turns each row of the materialized view log query into an OracleMaterializedViewLogModel placed
 * under the database root model. BeforeFetch has to run before Read, because Read takes the UID
 * and name of the cached database model. Groups of columns are read only when ServerInfo reports
 * the matching supported property. Where such a group is unsupported, some of its flags are set to
 * false and the purge fields are left untouched. GetPurgeIntervalType splits the PURGE_INTERVAL
 * text into a kind and the remaining interval, which Read stores as two fields.
 */
namespace DocumenterBuilders {
  using System;
  using System.Data;
  using Devart.SytaTor;
  using Devart.SytaTor.DbObjectModels;
  using Devart.SytaTor.DbObjectModels.Oracle;
  internal class MaterializedViewLogReader : OracleReaderBase {
    /// <summary>
    /// Database root model cached by BeforeFetch; each Read uses its UID for RootUID and ParentUID
    /// and its name for the Parent and Master references.
    /// </summary>
    private IDbObjectModel databaseModel;
    public MaterializedViewLogReader() : base("Materialized View Logs") {
    }
    public override void BeforeFetch() {
      base.BeforeFetch();
      databaseModel = Context.GetRootModel(DbObjectType.Database);
    }
    public override string GetQuery(string condition) {
      return BuildQuery("MaterializedViewLog", condition);
    }
    public override void Read(IDataReader reader) {
      // The name starts with no parts; the model's Name is assigned from object_name on the next
      // line.
      OracleMaterializedViewLogModel model = new OracleMaterializedViewLogModel(new ObjectModelName(Context.NameConverter, null), GetLocation());
      model.Name = reader.GetString(reader.GetOrdinal("object_name"));
      // CACHE is trimmed and then compared case-sensitively with "Y", whereas the other flags are
      // compared case-insensitively with "Yes".
      model.IsCache = reader.GetString(reader.GetOrdinal("CACHE")).Trim() == "Y";
      model.IsFilterColumns = string.Equals(reader.GetString(reader.GetOrdinal("FILTER_COLUMNS")), "Yes", StringComparison.OrdinalIgnoreCase);
      // When the property is unsupported, both flags are set to false explicitly rather than left
      // at their previous values.
      if (Context.ServerInfo.IsPropertySupported("SupportsMViewLogAdvancedOptions")) {
        model.IsIncludeNewValues = string.Equals(reader.GetString(reader.GetOrdinal("INCLUDE_NEW_VALUES")), "Yes", StringComparison.OrdinalIgnoreCase);
        model.IsWithObjectId = string.Equals(reader.GetString(reader.GetOrdinal("OBJECT_ID")), "Yes", StringComparison.OrdinalIgnoreCase);
      } else {
        model.IsWithObjectId = false;
        model.IsIncludeNewValues = false;
      }
      model.Logging = reader.GetString(reader.GetOrdinal("LOGGING"));
      model.Master = CreateObjectReference(reader.GetString(reader.GetOrdinal("MASTER")), DbObjectType.Table);
      model.IsPartitioned = string.Equals(reader.GetString(reader.GetOrdinal("PARTITIONED")), "Yes", StringComparison.OrdinalIgnoreCase);
      model.TablespaceName = reader.GetString(reader.GetOrdinal("TABLESPACE_NAME"));
      // Degree and Instances are assigned only when the text is non-empty, and then without
      // surrounding whitespace.
      string value = reader.GetString(reader.GetOrdinal("DEGREE"));
      if (!string.IsNullOrEmpty(value)) {
        model.Degree = value.Trim();
      }
      value = reader.GetString(reader.GetOrdinal("INSTANCES"));
      if (!string.IsNullOrEmpty(value)) {
        model.Instances = value.Trim();
      }
      PhysicalOptions options;
      // Without purge support, IsPurgeAsynchronous, PurgeStart, PurgeInterval, PurgeIntervalType
      // and IsCommitScn are not assigned at all.
      if (Context.ServerInfo.IsPropertySupported("SupportsMViewLogPurge")) {
        model.IsPurgeAsynchronous = string.Equals(reader.GetString(reader.GetOrdinal("PURGE_ASYNCHRONOUS")), "Yes", StringComparison.OrdinalIgnoreCase);
        int purgeStartIndex = FindFieldIndex(reader, "PURGE_START");
        // A null PURGE_START leaves PurgeStart unset instead of reading a date.
        if (!reader.IsDBNull(purgeStartIndex)) {
          model.PurgeStart = reader.GetDateTime(purgeStartIndex);
        }
        string interval = reader.GetString(reader.GetOrdinal("PURGE_INTERVAL"));
        // interval is passed by ref and may be shortened. For example, "SYSDATE + INTERVAL '1'
        // DAY" gives the type "Repeat" and leaves "'1' DAY" in interval.
        model.PurgeIntervalType = GetPurgeIntervalType(ref interval);
        model.PurgeInterval = interval;
        model.IsCommitScn = string.Equals(reader.GetString(reader.GetOrdinal("COMMIT_SCN_BASED")), "Yes", StringComparison.OrdinalIgnoreCase);
      }
      model.IsWithRowId = string.Equals(reader.GetString(reader.GetOrdinal("ROWIDS")), "Yes", StringComparison.OrdinalIgnoreCase);
      model.IsWithPrimaryKey = string.Equals(reader.GetString(reader.GetOrdinal("PRIMARY_KEY")), "Yes", StringComparison.OrdinalIgnoreCase);
      if (Context.ServerInfo.IsPropertySupported("SupportsMViewLogCreateSequence")) {
        model.IsWithSequence = string.Equals(reader.GetString(reader.GetOrdinal("sequence")), "Yes", StringComparison.OrdinalIgnoreCase);
      } else {
        model.IsWithSequence = false;
      }
      // A staging log name is taken only when the property is supported and STAGING_LOG is exactly
      // "YES" in upper case.
      if (Context.ServerInfo.IsPropertySupported("SupportsMViewLogForRefresh") && reader.GetString(reader.GetOrdinal("STAGING_LOG")) == "YES") {
        model.StagingLogName = reader.GetString(reader.GetOrdinal("LOG_TABLE"));
      }
      options = new PhysicalOptions(false);
      // The physical options are built from the same row, with the server version number cast to
      // long.
      options.Initialize(reader, model, (long)GetServerInfo().ServerVersionNumber);
      model.PhysicalOptions = options;
      model.Status = reader.GetString(reader.GetOrdinal("STATUS"));
      // Missing CREATED or LAST_DDL_TIME values fall back to DateTime.MinValue.
      model.CreateDate = ReaderExtensions.GetValueOrDefault<DateTime>(reader, "CREATED", DateTime.MinValue);
      model.ModifyDate = ReaderExtensions.GetValueOrDefault<DateTime>(reader, "LAST_DDL_TIME", DateTime.MinValue);
      model.RootUID = model.ParentUID = databaseModel.UID;
      model.Parent = CreateObjectReference(databaseModel.Name, DbObjectType.Database);
      // Master gets the same database parent, so the referenced table is looked up under the same
      // database as the log.
      model.Master.Parent = model.Parent;
      AddModel(model);
    }
    /// <summary>
    /// Returns "None" for null or empty text and "Next" when "SYSDATE + INTERVAL" is absent
    /// (case-insensitive); in both cases interval is unchanged. Otherwise it returns "Repeat" and
    /// cuts interval to what follows the 18-character marker plus one more character, which also
    /// drops any text before the marker.
    /// </summary>
    private string GetPurgeIntervalType(ref string interval) {
      if (string.IsNullOrEmpty(interval)) {
        return "None";
      }
      int index = interval.IndexOf("SYSDATE + INTERVAL", StringComparison.InvariantCultureIgnoreCase);
      if (index < 0) {
        return "Next";
      }
      interval = interval.Substring(index + 19);
      return "Repeat";
    }
  }
}
