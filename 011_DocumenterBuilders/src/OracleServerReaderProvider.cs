/*
 * Builds the tree of Oracle metadata readers for a documentation run. FillReaders is called with a
 * context whose parent is either a server or a database; it registers either the server-wide
 * readers (users, plus roles and profiles when DBA privileges are present) or the per-schema
 * object readers. Each reader is linked to its parent by passing the parent's Name to SetParent
 * and is then added to the context, and every parent is added before its children. PrepareReaders
 * stores the connection that the table and materialized view builders later query for privileges
 * and schema type, so it has to run before FillReaders for a database parent.
 */
using Devart.SytaTor;
using Devart.SytaTor.DbObjectModels.Oracle;
using Devart.SytaTor.Repository;
using Devart.Shell;
using System;

namespace DocumenterBuilders
{
    class OracleServerReaderProvider : IServerReaderProvider
    {
        /// <summary>
        /// Set only by PrepareReaders and null until then. It is read when deciding whether
        /// clustered column and temporal validity readers are added.
        /// </summary>
        IDataConnectionSupport dataConnection;

        #region IServerReaderProvider Members
        /// <summary>
        /// Only keeps the connection; the context argument is not used here.
        /// </summary>
        public void PrepareReaders(IDataConnectionSupport connection, IServerReaderContext context)
        {
            this.dataConnection = connection;
        }

        /// <summary>
        /// Creates a new model for the given location on every call; nothing is cached.
        /// </summary>
        public IDbObjectModel GetServerModel(ILocation location)
        {
            return new OracleServerModel(location);
        }

        /// <summary>
        /// Dispatches on the parent's type. A parent that is neither a server nor a database gets
        /// no readers.
        /// </summary>
        public void FillReaders(IServerReaderContext context)
        {
            if (context.Parent.Type == DbObjectType.Server)
            {
                FillServerReaders(context);
            }
            else if (context.Parent.Type == DbObjectType.Database)
            {
                // A fresh schema reader is created here but never added to the context; only its
                // Name serves as the parent of the schema-level readers.
                FillSchemaReaders(context, new OracleSchemaReader());
            }
        }
        #endregion IServerReaderProvider Members

        /// <summary>
        /// Registers the server reader, a schema reader under it and the user readers in every
        /// case. Role and profile readers are added only when the server config reports DBA
        /// privileges.
        /// </summary>
        void FillServerReaders(IServerReaderContext context)
        {
            OracleServerReader server = new OracleServerReader(); context.AddReader(server);
            OracleSchemaReader schema = new OracleSchemaReader(); schema.SetParent(server.Name); context.AddReader(schema);
            this.AddUserReaders(context, server);

            // The HasDbaPrivileges value is unboxed straight to bool, so the property must hold a
            // bool. Here it comes from the config of the newly built server reader, not from the
            // stored connection.
            if ((bool)((IPropertyProvider)server.GetServerConfig()).GetProperty("HasDbaPrivileges"))
            {
                this.AddRoleReaders(context, server);
                this.AddProfileReaders(context, server);
            }
        }

        /// <summary>
        /// Hangs three readers off the users reader. ObjectPermissionReader and
        /// RolePrivilegesReader are shared classes that DbObjectType.User tells their parent is a
        /// user.
        /// </summary>
        void AddUserReaders(IServerReaderContext context, OracleServerReader server)
        {
            UsersReader users = new UsersReader(); users.SetParent(server.Name); context.AddReader(users);
            UserSystemPrivilegesReader systemPrivileges = new UserSystemPrivilegesReader(); systemPrivileges.SetParent(users.Name); context.AddReader(systemPrivileges);
            ObjectPermissionReader permissions = new ObjectPermissionReader(DbObjectType.User); permissions.SetParent(users.Name); context.AddReader(permissions);
            RolePrivilegesReader rolePrivileges = new RolePrivilegesReader(DbObjectType.User); rolePrivileges.SetParent(users.Name); context.AddReader(rolePrivileges);
        }

        /// <summary>
        /// Mirrors the user readers for roles, reusing ObjectPermissionReader and
        /// RolePrivilegesReader with DbObjectType.DatabaseRole, and adds two role-specific
        /// privilege readers.
        /// </summary>
        void AddRoleReaders(IServerReaderContext context, OracleServerReader server)
        {
            OracleRoleReader roles = new OracleRoleReader(); roles.SetParent(server.Name); context.AddReader(roles);
            OracleRolePrivilegeReader privileges = new OracleRolePrivilegeReader(); privileges.SetParent(roles.Name); context.AddReader(privileges);
            ObjectPermissionReader permissions = new ObjectPermissionReader(DbObjectType.DatabaseRole); permissions.SetParent(roles.Name); context.AddReader(permissions);
            RolePrivilegesReader rolePrivileges = new RolePrivilegesReader(DbObjectType.DatabaseRole); rolePrivileges.SetParent(roles.Name); context.AddReader(rolePrivileges);
            OracleRoleUserPrivilegeReader userPrivileges = new OracleRoleUserPrivilegeReader(); userPrivileges.SetParent(roles.Name); context.AddReader(userPrivileges);
        }

        void AddProfileReaders(IServerReaderContext context, OracleServerReader server)
        {
            ProfileReader profiles = new ProfileReader(); profiles.SetParent(server.Name); context.AddReader(profiles);
            // Written with its full namespace, so this exact ProfileResourcesReader type is used
            // whatever the using directives import.
            Devart.SytaTor.Documenter.Oracle.ProfileResourcesReader resources = new Devart.SytaTor.Documenter.Oracle.ProfileResourcesReader(); resources.SetParent(profiles.Name); context.AddReader(resources);
        }

        /// <summary>
        /// Adds the schema-level readers in a fixed order: tables, views, routines, triggers,
        /// packages, types, sequences, materialized views and their logs, synonyms, clusters,
        /// database links, and XML schemas when the server supports them.
        /// </summary>
        void FillSchemaReaders(IServerReaderContext context, OracleSchemaReader schema)
        {
            this.AddTableReaders(context, schema);
            this.AddViewReaders(context, schema);
            this.AddRoutineReaders(context, schema);
            this.AddTriggerReaders(context, schema);
            this.AddPackageReaders(context, schema);
            this.AddTypeReaders(context, schema);

            // Sequences and database links have no child readers, so they are added inline here.
            SequenceReader sequences = new SequenceReader(); sequences.SetParent(schema.Name); context.AddReader(sequences);

            this.AddMaterializedViewReaders(context, schema);
            this.AddMaterializedViewLogReaders(context, schema);
            this.AddSynonymReaders(context, schema);
            this.AddClusterReaders(context, schema);

            DatabaseLinkReader databaseLinks = new DatabaseLinkReader(); databaseLinks.SetParent(schema.Name); context.AddReader(databaseLinks);

            // Feature checks use IsPropertySupported, so only whether the server info supports the
            // property decides the outcome, not the property's value.
            if (((IPropertyProvider)context.ServerInfo).IsPropertySupported("SupportsXmlSchemas"))
            {
                XmlSchemeReader xmlSchemas = new XmlSchemeReader(); xmlSchemas.SetParent(schema.Name); context.AddReader(xmlSchemas);
            }
        }

        /// <summary>
        /// Builds the table subtree. Nested tables, XML properties and attribute clustering depend
        /// on server features. Clustered columns and temporal validity depend on the privileges of
        /// the stored connection, which must already be set.
        /// </summary>
        void AddTableReaders(IServerReaderContext context, OracleSchemaReader schema)
        {
            TablesReader tables = new TablesReader(); tables.SetParent(schema.Name); context.AddReader(tables);
            // OracleTableReader takes an object type; the materialized view builder reuses it with
            // DbObjectType.MaterializedView.
            OracleTableReader tableDetails = new OracleTableReader(DbObjectType.Table); tableDetails.SetParent(tables.Name); context.AddReader(tableDetails);

            if (((IPropertyProvider)context.ServerInfo).IsPropertySupported("SupportsXmlTables"))
            {
                TableXmlPropertiesReader xmlProperties = new TableXmlPropertiesReader(); xmlProperties.SetParent(tables.Name); context.AddReader(xmlProperties);
            }

            if (((IPropertyProvider)context.ServerInfo).IsPropertySupported("NestedTables"))
            {
                NestedTablesReader nestedTables = new NestedTablesReader(); nestedTables.SetParent(tables.Name); context.AddReader(nestedTables);
            }

            TableColumnReader columns = new TableColumnReader(); columns.SetParent(tables.Name); context.AddReader(columns);

            // Checks the same feature flag again because the nested column reader needs the
            // columns reader, added in between, as its parent.
            if (((IPropertyProvider)context.ServerInfo).IsPropertySupported("NestedTables"))
            {
                NestedTableColumnsReader nestedColumns = new NestedTableColumnsReader(); nestedColumns.SetParent(columns.Name); context.AddReader(nestedColumns);
            }

            // Added when the connection has DBA privileges or its schema type is DataBase; either
            // one is enough. The same test guards the clustered columns of materialized views.
            if ((bool)((IPropertyProvider)dataConnection.ServerInformation).GetProperty("HasDbaPrivileges") || dataConnection.SchemaType == SchemaType.DataBase)
            {
                ClusteredColumnsReader clusteredColumns = new ClusteredColumnsReader(DbObjectType.Table); clusteredColumns.SetParent(tables.Name); context.AddReader(clusteredColumns);
            }

            IndexReader indexes = new IndexReader(DbObjectType.Table); indexes.SetParent(tables.Name); context.AddReader(indexes);

            if (((IPropertyProvider)context.ServerInfo).IsPropertySupported("SupportsAttributeClustered"))
            {
                // Three readers of one class, told apart by the string passed in. The variable is
                // reused, but each instance is registered before it is replaced.
                ClusteredAttributeReader attributeClustering = new ClusteredAttributeReader("AttributeClustered"); attributeClustering.SetParent(tables.Name); context.AddReader(attributeClustering);
                attributeClustering = new ClusteredAttributeReader("AttributeClusteredOrders"); attributeClustering.SetParent(tables.Name); context.AddReader(attributeClustering);
                attributeClustering = new ClusteredAttributeReader("AttributeClusteredJoins"); attributeClustering.SetParent(tables.Name); context.AddReader(attributeClustering);
            }

            // Parented to the indexes reader, not to tables, so index columns are read per index.
            IndexColumnReader indexColumns = new IndexColumnReader(DbObjectType.Table); indexColumns.SetParent(indexes.Name); context.AddReader(indexColumns);

            TableConstraintsReader constraints = new TableConstraintsReader(); constraints.SetParent(tables.Name); context.AddReader(constraints);
            // One constraint-columns class is registered twice under the constraints reader, once
            // for unique keys and once for check constraints.
            TableConstraintColumnsReader uniqueKeyColumns = new TableConstraintColumnsReader(DbObjectType.UniqueKey); uniqueKeyColumns.SetParent(constraints.Name); context.AddReader(uniqueKeyColumns);
            TableConstraintColumnsReader checkColumns = new TableConstraintColumnsReader(DbObjectType.CheckConstraint); checkColumns.SetParent(constraints.Name); context.AddReader(checkColumns);

            TableForeignKeyReader foreignKeys = new TableForeignKeyReader(); foreignKeys.SetParent(tables.Name); context.AddReader(foreignKeys);
            ForeignKeyColumnReader foreignKeyColumns = new ForeignKeyColumnReader(DbObjectType.Table); foreignKeyColumns.SetParent(foreignKeys.Name); context.AddReader(foreignKeyColumns);

            // Unlike clustered columns, this needs both DBA privileges and server support for
            // temporal validity; a DataBase schema type alone is not enough.
            if ((bool)((IPropertyProvider)dataConnection.ServerInformation).GetProperty("HasDbaPrivileges")
                && ((IPropertyProvider)context.ServerInfo).IsPropertySupported("SupportsTemporalValidity"))
            {
                OracleTemporalValidityReader temporalValidity = new OracleTemporalValidityReader(); temporalValidity.SetParent(tables.Name); context.AddReader(temporalValidity);
            }
        }

        /// <summary>
        /// Views get columns, constraints with their columns, and foreign keys with their columns,
        /// each child reader under its own parent reader.
        /// </summary>
        void AddViewReaders(IServerReaderContext context, OracleSchemaReader schema)
        {
            OracleViewReader views = new OracleViewReader(); views.SetParent(schema.Name); context.AddReader(views);
            ViewColumnsReader columns = new ViewColumnsReader(); columns.SetParent(views.Name); context.AddReader(columns);
            ViewConstraintsReader constraints = new ViewConstraintsReader(); constraints.SetParent(views.Name); context.AddReader(constraints);
            ViewConstraintColumnsReader constraintColumns = new ViewConstraintColumnsReader(); constraintColumns.SetParent(constraints.Name); context.AddReader(constraintColumns);
            ViewForeignKeysReader foreignKeys = new ViewForeignKeysReader(); foreignKeys.SetParent(views.Name); context.AddReader(foreignKeys);
            ViewForeignKeyColumnsReader foreignKeyColumns = new ViewForeignKeyColumnsReader(); foreignKeyColumns.SetParent(foreignKeys.Name); context.AddReader(foreignKeyColumns);
        }

        /// <summary>
        /// Functions and procedures each get a source text reader and a parameter reader. The
        /// shared reader classes learn the parent kind from DbObjectType.
        /// </summary>
        void AddRoutineReaders(IServerReaderContext context, OracleSchemaReader schema)
        {
            FunctionReader functions = new FunctionReader(); functions.SetParent(schema.Name); context.AddReader(functions);
            SourceTextReader functionSource = new SourceTextReader(DbObjectType.Function); functionSource.SetParent(functions.Name); context.AddReader(functionSource);
            ParameterReader functionParameters = new ParameterReader(DbObjectType.Function); functionParameters.SetParent(functions.Name); context.AddReader(functionParameters);

            ProcedureReader procedures = new ProcedureReader(); procedures.SetParent(schema.Name); context.AddReader(procedures);
            SourceTextReader procedureSource = new SourceTextReader(DbObjectType.Procedure); procedureSource.SetParent(procedures.Name); context.AddReader(procedureSource);
            ParameterReader procedureParameters = new ParameterReader(DbObjectType.Procedure); procedureParameters.SetParent(procedures.Name); context.AddReader(procedureParameters);
        }

        /// <summary>
        /// Package source, routines and bodies all hang directly off the packages reader.
        /// </summary>
        void AddPackageReaders(IServerReaderContext context, OracleSchemaReader schema)
        {
            PackageReader packages = new PackageReader(); packages.SetParent(schema.Name); context.AddReader(packages);
            SourceTextReader source = new SourceTextReader(DbObjectType.Package); source.SetParent(packages.Name); context.AddReader(source);
            PackageRoutineReader routines = new PackageRoutineReader(); routines.SetParent(packages.Name); context.AddReader(routines);
            PackageBodyReader bodies = new PackageBodyReader(); bodies.SetParent(packages.Name); context.AddReader(bodies);
        }

        /// <summary>
        /// Triggers are read at schema level only, with no child readers.
        /// </summary>
        void AddTriggerReaders(IServerReaderContext context, OracleSchemaReader schema)
        {
            TriggersReader triggers = new TriggersReader(); triggers.SetParent(schema.Name); context.AddReader(triggers);
        }

        /// <summary>
        /// Array and table types sit directly under the schema with no children; only object types
        /// get source text and body readers.
        /// </summary>
        void AddTypeReaders(IServerReaderContext context, OracleSchemaReader schema)
        {
            ArrayTypeReader arrayTypes = new ArrayTypeReader(); arrayTypes.SetParent(schema.Name); context.AddReader(arrayTypes);
            OracleTableTypeReader tableTypes = new OracleTableTypeReader(); tableTypes.SetParent(schema.Name); context.AddReader(tableTypes);
            ObjectTypeReader objectTypes = new ObjectTypeReader(); objectTypes.SetParent(schema.Name); context.AddReader(objectTypes);
            SourceTextReader source = new SourceTextReader(DbObjectType.ObjectType); source.SetParent(objectTypes.Name); context.AddReader(source);
            ObjectTypeBodyReader bodies = new ObjectTypeBodyReader(); bodies.SetParent(objectTypes.Name); context.AddReader(bodies);
        }

        void AddMaterializedViewReaders(IServerReaderContext context, OracleSchemaReader schema)
        {
            MaterializedViewReader views = new MaterializedViewReader(); views.SetParent(schema.Name); context.AddReader(views);
            // The variable is typed as LookupReaderBase so it can hold the different reader
            // classes registered below it.
            LookupReaderBase reader = new OracleTableReader(DbObjectType.MaterializedView); reader.SetParent(views.Name); context.AddReader(reader);

            if ((bool)((IPropertyProvider)dataConnection.ServerInformation).GetProperty("HasDbaPrivileges") || dataConnection.SchemaType == SchemaType.DataBase)
            {
                reader = new ClusteredColumnsReader(DbObjectType.MaterializedView); reader.SetParent(views.Name); context.AddReader(reader);
            }

            reader = new MaterializedViewColumnsReader(); reader.SetParent(views.Name); context.AddReader(reader);
            MaterializedViewIndexReader indexes = new MaterializedViewIndexReader(); indexes.SetParent(views.Name); context.AddReader(indexes);
            // Index columns hang off the materialized view indexes reader, matching the table
            // layout.
            reader = new MaterializedViewIndexColumnsReader(DbObjectType.MaterializedView); reader.SetParent(indexes.Name); context.AddReader(reader);

            MaterializedViewConstraintsReader constraints = new MaterializedViewConstraintsReader(); constraints.SetParent(views.Name); context.AddReader(constraints);
            MaterializedViewConstraintColumnsReader uniqueKeyColumns = new MaterializedViewConstraintColumnsReader(DbObjectType.UniqueKey); uniqueKeyColumns.SetParent(constraints.Name); context.AddReader(uniqueKeyColumns);
            MaterializedViewConstraintColumnsReader checkColumns = new MaterializedViewConstraintColumnsReader(DbObjectType.CheckConstraint); checkColumns.SetParent(constraints.Name); context.AddReader(checkColumns);
            // Unlike tables, foreign key columns here sit under the constraints reader, since no
            // separate foreign key reader is added for materialized views.
            ForeignKeyColumnReader foreignKeyColumns = new ForeignKeyColumnReader(DbObjectType.MaterializedView); foreignKeyColumns.SetParent(constraints.Name); context.AddReader(foreignKeyColumns);
        }

        /// <summary>
        /// Logs carry only a column reader beneath them.
        /// </summary>
        void AddMaterializedViewLogReaders(IServerReaderContext context, OracleSchemaReader schema)
        {
            MaterializedViewLogReader logs = new MaterializedViewLogReader(); logs.SetParent(schema.Name); context.AddReader(logs);
            MaterializedViewLogColumnsReader columns = new MaterializedViewLogColumnsReader(); columns.SetParent(logs.Name); context.AddReader(columns);
        }

        /// <summary>
        /// Each synonym gets a reader for its base object.
        /// </summary>
        void AddSynonymReaders(IServerReaderContext context, OracleSchemaReader schema)
        {
            SynonymReader synonyms = new SynonymReader(); synonyms.SetParent(schema.Name); context.AddReader(synonyms);
            SynonymBaseObjectReader baseObjects = new SynonymBaseObjectReader(); baseObjects.SetParent(synonyms.Name); context.AddReader(baseObjects);
        }

        /// <summary>
        /// Clusters reuse IndexReader and IndexColumnReader with DbObjectType.Cluster, and index
        /// columns are again parented to the indexes reader.
        /// </summary>
        void AddClusterReaders(IServerReaderContext context, OracleSchemaReader schema)
        {
            ClusterReader clusters = new ClusterReader(); clusters.SetParent(schema.Name); context.AddReader(clusters);
            ClusterColumnsReader columns = new ClusterColumnsReader(); columns.SetParent(clusters.Name); context.AddReader(columns);
            IndexReader indexes = new IndexReader(DbObjectType.Cluster); indexes.SetParent(clusters.Name); context.AddReader(indexes);
            IndexColumnReader indexColumns = new IndexColumnReader(DbObjectType.Cluster); indexColumns.SetParent(indexes.Name); context.AddReader(indexColumns);
        }
    }
}
