/*
 * Builds constraint models for materialized views and attaches each to its owning view by table
 * name. The single CONSTRAINT_TYPE character picks the model: 'C' makes a check constraint, 'R' a
 * foreign key, and any other code a unique key, which 'P' further marks as primary. All three
 * kinds copy the same status, validation, rely, deferral, bad, generated and last-change values.
 * Check constraints add their search condition, foreign keys add the target table, delete rule and
 * referenced constraint name, and unique keys add a reference to their index.
 */
namespace DocumenterBuilders
{
    using Devart.SytaTor;
    using Devart.SytaTor.DbObjectModels;
    using Devart.SytaTor.DbObjectModels.Oracle;
    using System.Data;
    using DT = Devart.SytaTor.DbObjectType;

    internal class MaterializedViewConstraintsReader : RepositoryObjectBase
    {
        public MaterializedViewConstraintsReader()
            : base(DT.MaterializedView, "MaterializedView Contstraints")
        { }

        public override string GetQuery(string filter)
        {
            // The query name is written out here and equals the name passed to the base
            // constructor.
            return this.BuildQuery("MaterializedView Contstraints", filter);
        }

        public override void Read(IDataReader reader)
        {
            string tableName = reader.GetString(reader.GetOrdinal("TABLE_NAME"));
            // The type code is compared case-sensitively below, so 'c' or 'r' would fall through
            // to the unique-key branch.
            char constraintType = reader.GetChar(reader.GetOrdinal("CONSTRAINT_TYPE"));

            if (constraintType.Equals('C'))
            {
                OracleCheckConstraintModel model = new OracleCheckConstraintModel(new ObjectModelName(this.Context.NameConverter, (IServerInformation)null), this.DefaultDatabaseName());
                model.Name = reader.GetString(reader.GetOrdinal("CONSTRAINT_NAME"));
                model.LogicalExpression = reader.GetString(reader.GetOrdinal("SEARCH_CONDITION"));
                // Each flag needs an exact value: "ENABLED", "VALIDATED" and an ordinal "RELY";
                // only BAD is compared case-insensitively against "YES".
                model.IsEnabled = reader.GetString(reader.GetOrdinal("STATUS")) == "ENABLED";
                model.IsValidate = reader.GetString(reader.GetOrdinal("VALIDATED")) == "VALIDATED";
                model.IsRely = string.Equals(reader.GetString(reader.GetOrdinal("RELY")), "RELY", System.StringComparison.Ordinal);
                model.Deferrable = reader.GetString(reader.GetOrdinal("DEFERRABLE"));
                model.Deferred = reader.GetString(reader.GetOrdinal("DEFERRED"));
                model.IsBad = string.Equals(reader.GetString(reader.GetOrdinal("BAD")), "YES", System.StringComparison.OrdinalIgnoreCase);
                model.Generated = reader.GetString(reader.GetOrdinal("GENERATED"));
                // last_change is unboxed with a cast, so the column must hold a non-NULL date
                // here.
                model.Modified = (System.DateTime)reader.GetValue(reader.GetOrdinal("last_change"));
                AttachToOwner(model, tableName);
            }
            else if (constraintType.Equals('R'))
            {
                OracleForeignKeyModel model = new OracleForeignKeyModel(new ObjectModelName(this.Context.NameConverter, (IServerInformation)null), this.DefaultDatabaseName());
                var rOwner = reader.GetString(reader.GetOrdinal("R_OWNER"));
                var rTable = reader.GetString(reader.GetOrdinal("r_table"));
                // The target table is referenced as a Use reference built from R_OWNER and
                // r_table.
                model.TargetTable = this.CreateReference(rOwner, rTable, DT.Table, DbObjectReferenceType.Use);
                model.Name = reader.GetString(reader.GetOrdinal("CONSTRAINT_NAME"));
                model.DeleteRule = reader.GetString(reader.GetOrdinal("DELETE_RULE"));
                model.IsEnabled = reader.GetString(reader.GetOrdinal("STATUS")) == "ENABLED";
                model.IsValidate = reader.GetString(reader.GetOrdinal("VALIDATED")) == "VALIDATED";
                model.IsRely = string.Equals(reader.GetString(reader.GetOrdinal("RELY")), "RELY", System.StringComparison.Ordinal);
                model.Deferrable = reader.GetString(reader.GetOrdinal("DEFERRABLE"));
                model.Deferred = reader.GetString(reader.GetOrdinal("DEFERRED"));
                model.IsBad = string.Equals(reader.GetString(reader.GetOrdinal("BAD")), "YES", System.StringComparison.OrdinalIgnoreCase);
                model.Generated = reader.GetString(reader.GetOrdinal("GENERATED"));
                model.Modified = reader.GetDateTime(reader.GetOrdinal("last_change"));
                // The referenced constraint is kept only as a name, not as a reference.
                model.ReferencedConstraintName = reader.GetString(reader.GetOrdinal("R_CONSTRAINT_NAME"));
                AttachToOwner(model, tableName);
            }
            else
            {
                // This branch handles 'P', 'U' and any other code not matched above.
                OracleUniqueKeyModel model = new OracleUniqueKeyModel(new ObjectModelName(this.Context.NameConverter, (IServerInformation)null), this.DefaultDatabaseName());
                model.Name = reader.GetString(reader.GetOrdinal("CONSTRAINT_NAME"));
                model.IsEnabled = reader.GetString(reader.GetOrdinal("STATUS")) == "ENABLED";
                model.IsValidate = reader.GetString(reader.GetOrdinal("VALIDATED")) == "VALIDATED";
                model.IsRely = string.Equals(reader.GetString(reader.GetOrdinal("RELY")), "RELY", System.StringComparison.Ordinal);
                model.Deferrable = reader.GetString(reader.GetOrdinal("DEFERRABLE"));
                model.Deferred = reader.GetString(reader.GetOrdinal("DEFERRED"));
                model.IsBad = string.Equals(reader.GetString(reader.GetOrdinal("BAD")), "YES", System.StringComparison.OrdinalIgnoreCase);
                model.Generated = reader.GetString(reader.GetOrdinal("GENERATED"));
                model.Modified = (System.DateTime)reader.GetValue(reader.GetOrdinal("last_change"));

                // Convert.ToChar on a char returns the same character, so this is a plain
                // comparison with 'P'.
                if (System.Convert.ToChar(constraintType) == 'P')
                {
                    model.IsPrimary = true;
                }
                {
                    // This block runs for every constraint in the branch, primary or not, adding
                    // the index as a PrimaryText reference.
                    var indexName = reader.GetString(reader.GetOrdinal("INDEX_NAME"));
                    this.AddReference(model, indexName, DT.Index, DbObjectReferenceType.PrimaryText);
                }
                // The model is attached after its index reference is added.
                AttachToOwner(model, tableName);
            }
        }
    }
}
