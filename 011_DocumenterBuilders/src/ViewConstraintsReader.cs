/*
 * Creates a unique-key model for each view constraint row and attaches it to the view named by
 * view_name. The row's flag columns become booleans through exact string tests, and the deferral
 * and generation columns are stored as raw text.
 */
using System;
using System.Data;
using Devart.SytaTor;
using Devart.SytaTor.DbObjectModels.Oracle;
using Devart.SytaTor.Repository;

namespace DocumenterBuilders
{
    internal class ViewConstraintsReader : RepositoryObjectBase
    {
        public ViewConstraintsReader()
            : base(DbObjectType.View, "View Constraints")
        {
        }

        public override string GetQuery(string schemaName)
        {
            return BuildQuery("View Constraints", schemaName);
        }

        public override void Read(IDataReader reader)
        {
            Devart.SytaTor.DbObjectModels.ObjectModelName objectModelName =
                new Devart.SytaTor.DbObjectModels.ObjectModelName(Context.NameConverter, null);
            OracleUniqueKeyModel key = new OracleUniqueKeyModel(objectModelName, GetLocation());

            string viewName = reader.GetString(reader.GetOrdinal("view_name"));
            key.Name = reader.GetString(reader.GetOrdinal("CONSTRAINT_NAME"));
            // Convert.ToChar accepts a char or a one-character string. 'P' marks a primary key,
            // and any other type leaves IsPrimary false.
            if (Convert.ToChar(reader.GetValue(reader.GetOrdinal("CONSTRAINT_TYPE"))) == 'P')
            {
                key.IsPrimary = true;
            }
            // These are case-sensitive compares: only "ENABLED", "VALIDATED" and "RELY" set their
            // flags. BAD is compared with "YES" ignoring case.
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

            AttachToOwner(key, viewName);
        }
    }
}
