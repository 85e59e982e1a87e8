/*
 * Reads dependency rows from the catalog for one owner and turns each row into a pair of
 * endpoints: the dependent object and the object it references, each tagged with a generated
 * identifier. GetDependencies takes a locked connection, runs the query, maps each row's type text
 * through GetObjectType, and releases the connection in a finally block after all rows are read.
 * DependencyPair and DependencyEndpoint only hold the result.
 */
using System;
using System.Collections.Generic;
using System.Data;

using Devart.SytaTor;
using Devart.SytaTor.Data;
using Devart.SytaTor.DbObjectModels;
using Devart.Shell;

namespace DocumenterBuilders
{
    internal class DependencyLoader
    {
        /// <summary>
        /// Returns a fully built list rather than a lazy sequence, so the connection is already
        /// unlocked when the caller enumerates it. An owner with no dependency rows yields an empty
        /// list.
        /// </summary>
        public IEnumerable<DependencyPair> GetDependencies(string owner, IDataConnectionSupport dataConnectionSupport, IDbObjectUIDGenerator uidGenerator)
        {
            // The string is used directly as command text, so it must select OWNER, NAME, TYPE,
            // REFERENCED_OWNER, REFERENCED_NAME and REFERENCED_TYPE, plus TYPECODE for rows whose
            // referenced type is TYPE.
            string sql = CatalogQueryBuilder.BuildQualifiedName("Dependencies", dataConnectionSupport.ServerInformation, dataConnectionSupport.SchemaType, owner);
            IIocContainer container = ServiceManager.GetContainer(dataConnectionSupport.Provider);
            // The lock is taken before the try, so a failure here leaves nothing to unlock; once
            // it succeeds, the finally block must release it.
            IDbConnectionExtension dbConnection = dataConnectionSupport.LockConnection(container.Resolve<LockConnectionContext>().SetDatabase(dataConnectionSupport));
            List<DependencyPair> dependencyReferences = new List<DependencyPair>();
            try
            {
                using (IDbCommandExtension command = dataConnectionSupport.CreateCommand(sql))
                {
                    command.Connection = dbConnection;

                    using (IDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // No reader is passed for the dependent side, so a TYPE here maps to
                            // the combined ObjectType, CollectionType and UserTableType flags
                            // instead of being narrowed by TYPECODE.
                            DbObjectReference dependentObjectReference = new DbObjectReference()
                            {
                                Parent = new DbObjectReference()
                                {
                                    Name = reader.GetString(reader.GetOrdinal("OWNER"))
                                },
                                Name = reader.GetString(reader.GetOrdinal("NAME")),
                                ObjectType = GetObjectType(reader.GetString(reader.GetOrdinal("TYPE")))
                            };

                            // Passing the reader lets GetObjectType narrow a referenced TYPE by
                            // the row's TYPECODE; e.g. REFERENCED_TYPE "TYPE" with TYPECODE
                            // "OBJECT" gives ObjectType alone.
                            DbObjectReference referencedObjectReference = new DbObjectReference()
                            {
                                Parent = new DbObjectReference()
                                {
                                    Name = reader.GetString(reader.GetOrdinal("REFERENCED_OWNER"))
                                },
                                Name = reader.GetString(reader.GetOrdinal("REFERENCED_NAME")),
                                ObjectType = GetObjectType(reader.GetString(reader.GetOrdinal("REFERENCED_TYPE")), reader),
                            };

                            // Each endpoint's Uid is generated from the reference built just above
                            // for the same row.
                            dependencyReferences.Add(new DependencyPair()
                            {
                                Source = new DependencyEndpoint()
                                {
                                    Uid = uidGenerator.Generate(dependentObjectReference),
                                    Reference = dependentObjectReference
                                },
                                Target = new DependencyEndpoint()
                                {
                                    Uid = uidGenerator.Generate(referencedObjectReference),
                                    Reference = referencedObjectReference
                                },
                            });
                        }
                    }
                }
            }
            finally
            {
                // Runs even when the query or a row mapping throws, so this method does not leave
                // the connection locked.
                dataConnectionSupport.UnlockConnection(dbConnection);
            }

            return dependencyReferences;
        }

        /// <summary>
        /// Maps catalog type text by exact, case-sensitive match; any unlisted text, such as
        /// "table" or "JAVA CLASS", returns Unknown. typeReader is used only in the TYPE case.
        /// </summary>
        private DbObjectType GetObjectType(string typeName, IDataReader typeReader = null)
        {
            switch (typeName)
            {
                case "TABLE":
                    return DbObjectType.Table;
                case "VIEW":
                    return DbObjectType.View;
                case "MATERIALIZED VIEW":
                    return DbObjectType.MaterializedView;
                case "SEQUENCE":
                    return DbObjectType.Sequence;
                case "TRIGGER":
                    return DbObjectType.Trigger;
                case "TYPE":
                    if (typeReader == null)
                    {
                        // there may be different variations that we can't determine inside, because there are at least 3 columns in all_dependencies that references some type
                        return DbObjectType.ObjectType | DbObjectType.CollectionType | DbObjectType.UserTableType;
                    }

                    // TYPECODE is read from the reader's current row, so this must run while the
                    // reader is still on that row, and the column must be in the result set.
                    switch (typeReader.GetString(typeReader.GetOrdinal("TYPECODE")))
                    {
                        case "COLLECTION":
                            // A collection may be either kind, so both flags are returned.
                            return DbObjectType.CollectionType | DbObjectType.UserTableType;
                        case "XMLTYPE":
                        case "OBJECT":
                            return DbObjectType.ObjectType;
                        default:
                            // there may be other variations
                            return DbObjectType.ObjectType | DbObjectType.CollectionType | DbObjectType.UserTableType;
                    }
                case "TYPE BODY":
                    return DbObjectType.ObjectTypeBody;
                case "SYNONYM":
                    return DbObjectType.Synonym;
                case "PROCEDURE":
                    return DbObjectType.Procedure;
                case "FUNCTION":
                    return DbObjectType.Function;
                case "PACKAGE":
                    return DbObjectType.Package;
                case "PACKAGE BODY":
                    return DbObjectType.PackageBody;

                case "XML SCHEMA":
                    return DbObjectType.XmlSchema;
                default:
                    return DbObjectType.Unknown;
            }
        }
    }

    [System.Diagnostics.DebuggerDisplay("{Reference.Type}:{Reference.Parent.Name}.{Reference.Name}")]
    internal class DependencyEndpoint
    {
        /// <summary>
        /// Identifier produced by the uid generator for Reference.
        /// </summary>
        public string Uid;
        /// <summary>
        /// Parent carries only the owner name; Name and ObjectType describe the object itself.
        /// </summary>
        public IDbObjectReference Reference;
    }

    [System.Diagnostics.DebuggerDisplay("{ReferenceInfo.Reference.Type}:{ReferenceInfo.Id} -> {DependsOnInfo.Reference.Type}:{DependsOnInfo.Id}")]
    internal class DependencyPair
    {
        /// <summary>
        /// The dependent object, from the row's OWNER, NAME and TYPE columns.
        /// </summary>
        public DependencyEndpoint Source;
        /// <summary>
        /// The object depended on, from the REFERENCED_* columns.
        /// </summary>
        public DependencyEndpoint Target;
    }
}
