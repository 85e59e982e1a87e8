/*
 * Base for Oracle table readers. BeforeFetch caches the database root model for subclasses, and
 * ReadTableProperties copies the settings of one catalog row onto a table model. Columns tied to
 * server features (IOT, compression, read-only) are read only when the server reports that the
 * feature is supported. Optional columns such as logging, row movement, in-memory and comments are
 * read only when FindFieldIndex finds them in the result. Values not covered by a branch leave the
 * model's existing setting unchanged.
 */
namespace DocumenterBuilders
{
    using System;
    using System.Data;
    using Devart.SytaTor;
    using Devart.SytaTor.DbObjectModels.Oracle;
    using DT = Devart.SytaTor.DbObjectType;
    using PS = Devart.SytaTor.DbObjectModels.Oracle.PhysicalOptions;
    using Systems = Devart.SytaTor.DbObjects.Oracle.OracleTableUtils;
    internal abstract class TableModelReaderBase : OracleReaderBase
    {
        /// <summary>
        /// Set by BeforeFetch; subclasses may use it only after that call.
        /// </summary>
        protected IDbObjectModel rootModel;

        protected TableModelReaderBase(string name)
            : base(name)
        { }

        public override void BeforeFetch()
        {
            base.BeforeFetch();
            this.rootModel = this.Context.GetRootModel(DT.Database);
        }

        protected void ReadTableProperties(IDataReader reader, OracleBaseTableModel table)
        {
            table.TablespaceName = reader.GetString(reader.GetOrdinal("TABLESPACE_NAME"));

            if (this.Context.ServerInfo.IsPropertySupported("SupportsIot"))
            {
                string iotType = reader.GetString(reader.GetOrdinal("IOT_TYPE"));
                // Only "IOT" in any case counts, so other values such as "IOT_OVERFLOW" give
                // false.
                table.IsIndexOrganized = iotType != null && string.Equals(iotType, "IOT", StringComparison.OrdinalIgnoreCase);
            }

            PS physicalOptions = new PS(false);
            // Physical options are parsed from the same row, using the server version number.
            physicalOptions.Initialize(reader, table, this.ServerVersion().ServerVersionNumber);
            table.PhysicalOptions = physicalOptions;

            string clusterName = reader.GetString(reader.GetOrdinal("CLUSTER_NAME"));
            // A cluster reference is made only when CLUSTER_NAME is non-empty; otherwise Cluster
            // is left as it was.
            if (!string.IsNullOrEmpty(clusterName))
            {
                string clusterOwner = reader.GetString(reader.GetOrdinal("CLUSTER_OWNER"));
                table.Cluster = this.CreateReference(
                        clusterOwner, clusterName, DT.Cluster,
                        DbObjectReferenceType.Type | DbObjectReferenceType.PrimaryText | DbObjectReferenceType.SecondaryText);
            }

            string temporary = reader.GetString(reader.GetOrdinal("TEMPORARY"));
            table.IsTemporary = String.Compare(temporary, "Y", true) == 0;

            if (table.IsTemporary)
            {
                string duration = reader.GetString(reader.GetOrdinal("DURATION"));
                // Session scope is detected by the substring "SESSION", for example "SYS$SESSION"
                // gives true; any other duration gives false.
                table.IsTemporarySession = (duration.IndexOf("SESSION", StringComparison.InvariantCultureIgnoreCase) != -1);
            }

            // A NULL degree or instances becomes null, while a NULL cache becomes an empty string;
            // non-NULL values are trimmed.
            object degrees = reader.GetValue(reader.GetOrdinal("degree"));
            table.Degree = degrees == DBNull.Value ? null : degrees.ToString().Trim();
            object instances = reader.GetValue(reader.GetOrdinal("instances"));
            table.Instances = instances == DBNull.Value ? null : instances.ToString().Trim();
            object caching = reader.GetValue(reader.GetOrdinal("cache"));
            table.Caching = caching == DBNull.Value ? String.Empty : caching.ToString().Trim();

            // When the logging column is absent or NULL, Logging is an empty string.
            int ordinal = FindFieldIndex(reader, "logging");
            if (ordinal >= 0)
            {
                object logging = reader.GetValue(ordinal);
                table.Logging = logging == DBNull.Value ? String.Empty : logging.ToString();
            }
            else
            {
                table.Logging = String.Empty;
            }

            string partitioned = reader.GetString(reader.GetOrdinal("PARTITIONED"));
            table.IsPartitioned = partitioned.ToUpperInvariant() == "YES";

            if (this.Context.ServerInfo.IsPropertySupported("SupportsCompression"))
            {
                string compression = reader.GetString(reader.GetOrdinal("COMPRESSION"));
                // Values other than DISABLED or ENABLED leave IsCompression unchanged.
                if (compression.ToUpperInvariant() == "DISABLED")
                {
                    table.IsCompression = false;
                }
                else if (compression.ToUpperInvariant() == "ENABLED")
                {
                    table.IsCompression = true;
                }
            }

            if (this.Context.ServerInfo.IsPropertySupported("SupportsReadonlyTableProperty"))
            {
                string readOnlyValue = reader.GetString(reader.GetOrdinal("READ_ONLY"));
                table.IsReadOnly = String.Compare(readOnlyValue, "YES", true) == 0;
            }

            table.Status = reader.GetString(reader.GetOrdinal("STATUS"));

            ordinal = FindFieldIndex(reader, "ROW_MOVEMENT");
            // The partitioned variable is reused as scratch; any value other than DISABLED,
            // including unexpected ones, counts as row movement enabled.
            if (ordinal != -1)
            {
                partitioned = reader.GetString(ordinal);
                if (partitioned.ToUpperInvariant() == "DISABLED")
                {
                    table.IsRowMovement = false;
                }
                else
                {
                    table.IsRowMovement = true;
                }
            }

            ordinal = FindFieldIndex(reader, "inmemory");
            if (ordinal >= 0)
            {
                partitioned = reader.GetString(ordinal);
                // Only "ENABLED" turns in-memory on, and the in-memory options below are parsed
                // only in that case.
                table.InMemoryObjectOptions.InMemory = string.Equals(partitioned, "ENABLED", StringComparison.OrdinalIgnoreCase);
                if (table.InMemoryObjectOptions.InMemory)
                {
                    partitioned = ReaderExtensions.GetValueOrDefault<string>(reader, "inmemory_compression", null);
                    if (string.IsNullOrEmpty(partitioned))
                    {
                        table.InMemoryObjectOptions.InMemoryCompressionTarget = InMemoryCompressionTargetType.None;
                    }
                    else
                    {
                        // inmemory_compression is split on spaces, with token 1 as the target and
                        // optional token 2 as the level. For example, "FOR QUERY LOW" gives target
                        // QUERY and level LOW; a single word, such as AUTO, is the target itself.
                        var targets = partitioned.Split(new[] { ' ' });
                        table.InMemoryObjectOptions.InMemoryCompressionTarget = Systems.ParseInMemoryCompressionTarget(targets[targets.Length > 1 ? 1 : 0]);

                        // A level is parsed only when there are at least three tokens, so "FOR
                        // QUERY" sets a target but no level.
                        if (targets.Length > 2)
                        {
                            table.InMemoryObjectOptions.InMemoryCompressionLevel = Systems.ParseInMemoryCompressionLevel(targets[2]);
                        }
                    }
                    // Priority, distribute and duplicate are each parsed only when their value is
                    // non-empty, and a null default is used when there is none.
                    partitioned = ReaderExtensions.GetValueOrDefault<string>(reader, "inmemory_priority", null);

                    if (!string.IsNullOrEmpty(partitioned))
                    {
                        table.InMemoryObjectOptions.InMemoryPriority = Systems.ParseInMemoryPriority(partitioned);
                    }
                    partitioned = ReaderExtensions.GetValueOrDefault<string>(reader, "inmemory_distribute", null);
                    if (!string.IsNullOrEmpty(partitioned))
                    {
                        table.InMemoryObjectOptions.InMemoryDistribute = Systems.ParseInMemoryDistribute(partitioned);
                    }
                    partitioned = ReaderExtensions.GetValueOrDefault<string>(reader, "inmemory_duplicate", null);
                    if (!string.IsNullOrEmpty(partitioned))
                    {
                        table.InMemoryObjectOptions.InMemoryDuplicate = Systems.ParseInMemoryDuplicateType(partitioned);
                    }
                }
            }

            // DateTime.MinValue is the fallback when no date value is obtained.
            table.CreateDate = ReaderExtensions.GetValueOrDefault(reader, "CREATED", DateTime.MinValue);
            table.ModifyDate = ReaderExtensions.GetValueOrDefault(reader, "LAST_DDL_TIME", DateTime.MinValue);

            ordinal = FindFieldIndex(reader, "COMMENTS");
            // Description is set only when the query returns a COMMENTS column.
            if (ordinal != -1)
            {
                table.Description = reader.GetString(ordinal);
            }
        }
    }
}
