/*
 * Creates a foreign-key model for each view constraint row, attaches it to its view, and points it
 * at the referenced object through R_OWNER and r_view. The status and option columns are turned
 * into flags and strings in the same way as the view unique-key reader does it. The column pairs
 * are added later, by a reader that finds these keys by view and constraint name.
 */
using System;
using System.Data;
using Devart.SytaTor.Repository;
using Devart.SytaTor;
using Devart.SytaTor.DbObjectModels.Oracle;

namespace DocumenterBuilders
{
    internal class ViewForeignKeysReader : RepositoryObjectBase
    {
        public ViewForeignKeysReader()
            : base(DbObjectType.View, "View Foreign Keys")
        {
        }

        public override string GetQuery(string schemaName)
        {
            return BuildQuery("View Foreign Keys", schemaName);
        }

        public override void Read(IDataReader reader)
        {
            Devart.SytaTor.DbObjectModels.ObjectModelName objectModelName =
                new Devart.SytaTor.DbObjectModels.ObjectModelName(Context.NameConverter, null);
            OracleForeignKeyModel key = new OracleForeignKeyModel(objectModelName, GetLocation());

            string viewName = reader.GetString(reader.GetOrdinal("view_name"));
            string refSchemaName = reader.GetString(
                reader.GetOrdinal("R_OWNER"));
            string referenceViewName = reader.GetString(
                reader.GetOrdinal("r_view"));
            // The target reference is built from the referenced owner and view name, with the
            // object type Table and a Read reference type.
            key.TargetTable = CreateReference(refSchemaName,
                referenceViewName, DbObjectType.Table, DbObjectReferenceType.Read);

            key.Name = reader.GetString(
                reader.GetOrdinal("CONSTRAINT_NAME"));
            key.DeleteRule = reader.GetString(reader.GetOrdinal("DELETE_RULE"));
            // These are exact, case-sensitive matches on "ENABLED", "VALIDATED" and "RELY"; BAD
            // accepts "YES" in any case.
            key.IsEnabled = reader.GetString(reader.GetOrdinal("STATUS")) == "ENABLED";
            key.IsValidate = reader.GetString(reader.GetOrdinal("VALIDATED")) == "VALIDATED";
            key.IsRely = string.Equals(
                reader.GetString(
                    reader.GetOrdinal("RELY")), "RELY", StringComparison.Ordinal);
            key.Deferrable = reader.GetString(reader.GetOrdinal("DEFERRABLE"));
            key.Deferred = reader.GetString(reader.GetOrdinal("DEFERRED"));
            key.IsBad = string.Equals(
                reader.GetString(
                    reader.GetOrdinal("BAD")), "YES", StringComparison.OrdinalIgnoreCase);
            key.Generated = reader.GetString(reader.GetOrdinal("GENERATED"));
            // The cast needs last_change to hold a DateTime value.
            key.Modified = (DateTime)reader.GetValue(reader.GetOrdinal("last_change"));

            // The key is attached by view_name, the same name the foreign-key column reader uses
            // to find it again.
            AttachToOwner(key, viewName);
        }
    }
}
