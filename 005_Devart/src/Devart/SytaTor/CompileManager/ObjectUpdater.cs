/*
 * Builds a query over the Oracle object dictionary views for the linked owners and object types.
 * It runs the query and sorts each returned object into the valid or invalid list of the owner's
 * storage. The dictionary records array, table and object types all as TYPE, so when any of them
 * is requested the collection-type view is joined and COLL_TYPE is mapped back to those three
 * names. After the read, CheckPackages flags packages and object types that have a matching body.
 * The cancellation token is checked once per row.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading;
using Devart.SytaTor;
using Devart.SytaTor.Utils;
using Devart.SytaTor.CompileManager.Oracle;
using Devart.Shell;

namespace Devart.SytaTor.CompileManager
{
    internal class ObjectUpdater : Updater
    {
        public ObjectUpdater(CompileManagerDataStore owner) : base(owner)
        {
        }

        protected override void UpdateCore(CancellationToken token)

        {
            var query = new StringBuilder(
                @"SELECT o.OWNER, o.OBJECT_NAME, o.OBJECT_TYPE, o.STATUS");

            // True when any of the three type names is requested; it adds the COLL_TYPE column,
            // the join, the extra filter and the extra sort key.
            var isTypeFetched = Owner.Link.Types.Contains("ARRAY TYPE") ||
                                Owner.Link.Types.Contains("TABLE TYPE") ||
                                Owner.Link.Types.Contains("OBJECT TYPE");

            if (isTypeFetched)
                query.Append(", ").Append("t.COLL_TYPE");

            // The unboxing cast needs a bool property value; the flag chooses the DBA_ views over
            // the ALL_ views for both the object and the collection-type tables.
            var hasDbaPrivileges = (bool)Owner.Link.DataConnection.ServerInformation.GetProperty(
                "HasDbaPrivileges");

            query.AppendLine().AppendFormat("FROM {0} o", hasDbaPrivileges ? "DBA_OBJECTS" : "ALL_OBJECTS");

            if (isTypeFetched)
                query.AppendLine().AppendFormat(
                    "LEFT JOIN {0} t ON o.OWNER = t.OWNER AND o.OBJECT_NAME = t.TYPE_NAME",
                    hasDbaPrivileges ? "DBA_COLL_TYPES" : "ALL_COLL_TYPES");

            var converter = ServiceManager.GetContainer(Owner.Link.DataConnection.Provider)
                .Resolve<ISchemaObjectNameConverter>();

            // The three type names are not dictionary OBJECT_TYPE values, so they are replaced by
            // a single TYPE; e.g. {PROCEDURE, ARRAY TYPE, TABLE TYPE} becomes {PROCEDURE, TYPE}.
            var types = Owner.Link.Types.Except(new[] { "ARRAY TYPE", "TABLE TYPE", "OBJECT TYPE" }).ToList();

            if (isTypeFetched)
                types.Add("TYPE");

            // Joins the names as a quoted, comma-separated list, e.g. 'PROCEDURE', 'TYPE'; for the
            // first item the separator argument is null, which AppendFormat writes as nothing.
            string typeFilter = types.Aggregate(new StringBuilder(),
                (sb, b) => sb.AppendFormat("{0}'{1}'", sb.Length > 0 ? ", " : null, b)).ToString();

            // Same list shape as the type filter, but each owner first passes through the
            // provider's DoubleStringQuote before being wrapped in quotes.
            string ownerFilter = Owner.Link.Owners.Aggregate(new StringBuilder(),
                (sb, b) => sb.AppendFormat("{0}'{1}'", sb.Length > 0 ? ", " : null, converter.DoubleStringQuote(b))).ToString();

            query.AppendLine()
                .AppendFormat("WHERE o.OBJECT_TYPE IN({0}) AND o.OWNER IN({1})", typeFilter, ownerFilter);

            if (isTypeFetched)
            {
                // E.g. ARRAY TYPE with OBJECT TYPE gives "t.COLL_TYPE = 'VARYING ARRAY' OR
                // t.COLL_TYPE IS NULL"; OR is inserted only once something is already written.
                var typeFilters = new StringBuilder();

                if (Owner.Link.Types.Contains("ARRAY TYPE"))
                    typeFilters.Append("t.COLL_TYPE").AppendFormat(" = '{0}'", "VARYING ARRAY");

                if (Owner.Link.Types.Contains("TABLE TYPE"))
                {
                    if (typeFilters.Length > 0)
                        typeFilters.Append(" OR ");

                    typeFilters.Append("t.COLL_TYPE").AppendFormat(" = '{0}'", "TABLE");
                }
                if (Owner.Link.Types.Contains("OBJECT TYPE"))
                {
                    if (typeFilters.Length > 0)
                        typeFilters.Append(" OR ");

                    typeFilters.Append("t.COLL_TYPE").Append(" IS NULL");
                }

                // The clause narrows the TYPE rows only; the other types' rows have no COLL_TYPE.
                query.AppendLine().AppendFormat(" AND (o.OBJECT_TYPE <> 'TYPE' OR {0})", typeFilters);
            }

            query.AppendLine().AppendFormat("ORDER BY o.OWNER, o.OBJECT_TYPE{0}, o.OBJECT_NAME",
                isTypeFetched ? ", t.COLL_TYPE" : null);

            string onSearchQuery = query.ToString();

            QueryHelper.ExecuteReader(Owner.Link.DataConnection, onSearchQuery, reader =>
                {
                    // Both lists are emptied inside the callback, just before rows are read, so
                    // they then hold only this run's objects.
                    Owner.Storage.InvalidObjects.Clear();
                    Owner.Storage.ValidObjects.Clear();

                    while (reader.Read())
                    {
                        // A cancel throws out of the callback mid-read, leaving the lists with the
                        // rows added so far.
                        token.ThrowIfCancellationRequested();

                        var batch = new CompileObject { Name = reader.GetString(reader.GetOrdinal("OBJECT_NAME")) };

                        string dbType = reader.GetString(reader.GetOrdinal("OBJECT_TYPE"));

                        if (dbType.Equals("TYPE", StringComparison.OrdinalIgnoreCase))
                        {
                            // COLL_TYPE exists only when the join was added, which is true
                            // whenever TYPE is in the filter; an object type has none (NULL).
                            int collectionTypeOrdinal = reader.GetOrdinal("COLL_TYPE");
                            // A NULL collection type becomes an empty string, which falls through
                            // to OBJECT TYPE below.
                            string collectionType = reader.IsDBNull(collectionTypeOrdinal) ? string.Empty : reader.GetString(collectionTypeOrdinal);

                            if (collectionType.Equals("VARYING ARRAY", StringComparison.OrdinalIgnoreCase))
                                batch.Type = "ARRAY TYPE";

                            else if (collectionType.Equals("TABLE", StringComparison.OrdinalIgnoreCase))
                                batch.Type = "TABLE TYPE";

                            else
                                batch.Type = "OBJECT TYPE";
                        }
                        else
                            batch.Type = dbType;

                        batch.Schema = reader.GetString(reader.GetOrdinal("OWNER"));
                        batch.Status = reader.GetString(reader.GetOrdinal("STATUS"));

                        // The case-insensitive compare puts only VALID rows in the valid list; any
                        // other status goes to the invalid list marked Incorrect.
                        if (string.Compare(batch.Status, "VALID", true) == 0)
                        {
                            batch.SetErrors(ItemError.Empty);
                            Owner.Storage.ValidObjects.Add(batch);
                        }
                        else
                        {
                            batch.SetErrors(ItemError.Incorrect);
                            Owner.Storage.InvalidObjects.Add(batch);
                        }
                    }
                }, null);

            // Runs after both lists are filled, because it looks for bodies across the valid and
            // invalid objects together.
            CheckPackages();
        }

        /// <summary>
        /// For each PACKAGE or OBJECT TYPE, sets update-available when a PACKAGE BODY or TYPE BODY
        /// with the same schema and name is in either list; e.g. HR.PAY with HR.PAY's body gives
        /// true. The body kind is not matched to the spec kind, and the body scan repeats for every
        /// spec.
        /// </summary>
        private void CheckPackages()
        {
            var objects = Owner.Storage.ValidObjects.Concat(Owner.Storage.InvalidObjects);

            objects.Where(c => c.Type == "PACKAGE" || c.Type == "OBJECT TYPE")
                .ForEach(c1 => c1.SetUpdateAvailable(objects.Where(c => c.Type == "PACKAGE BODY" || c.Type == "TYPE BODY")
                    .Any(c2 => c1.Schema == c2.Schema && c1.Name == c2.Name)));
        }
    }
}
