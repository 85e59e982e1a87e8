/*
 * Readers that turn the rows of catalog queries into object models for a documentation build. Each
 * reader gets its SQL from a named catalog query, and Read runs once per row. Read either creates
 * a new model (roles, schemas, table types, table role grants) and adds it under the server or
 * database root, or it finds an owner model that was already loaded and fills in details (role
 * privileges, role members, IOT properties, validity periods). BeforeFetch must run before Read,
 * because it caches the root models or the lookup cursors that Read depends on.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Devart.SytaTor;
using Devart.SytaTor.DbObjectModels;
using Devart.SytaTor.DbObjectModels.Oracle;
using Devart.SytaTor.DbObjects.Oracle;
using Devart.SytaTor.Repository;
using Devart.Shell;

namespace DocumenterBuilders
{
    /// <summary>
    /// Base for readers whose rows belong to models already loaded for one or more parent types.
    /// The parent types given to the constructor decide which collections the lookups search.
    /// </summary>
    internal abstract class OracleObjectReaderBase : OwnedObjectReaderBase
    {
        /// <summary>
        /// Set once by the constructor and read by BeforeFetch to build the cursors.
        /// </summary>
        private DbObjectType[] parentTypes;
        /// <summary>
        /// One cursor per parent type that had a collection, keyed by type. It stays null until
        /// BeforeFetch runs, so every lookup method needs BeforeFetch to have run first.
        /// </summary>
        private SortedList<DbObjectType, OwnedObjectReaderBase.ModelCursorState> cursors;

        protected OracleObjectReaderBase(string uniqueKey, params DbObjectType[] parentTypes) : base(null, uniqueKey) =>
            this.parentTypes = parentTypes;

        public override void BeforeFetch()
        {
            base.BeforeFetch();
            // Rebuilt on each fetch, so cursors from an earlier fetch start again at position 0.
            // Each parent type must appear once, because SortedList.Add throws on a duplicate key.
            this.cursors = new SortedList<DbObjectType, OwnedObjectReaderBase.ModelCursorState>();
            foreach (DbObjectType parentType in this.parentTypes)
            {
                IDescribeModelCollection collection = this.Context.GetCollection((IServerReader) this, parentType);
                // A type with no collection gets no cursor, so lookups for that type return null
                // instead of failing.
                if (collection != null)
                    this.cursors.Add(parentType, new OwnedObjectReaderBase.ModelCursorState(collection, 0));
            }
        }

        /// <summary>
        /// A null schema makes TryFindModel match by UID alone, across every parent type.
        /// </summary>
        protected override IDbObjectModel FindOwnerModel(string uid) => this.FindModelInAnyType((string) null, uid);

        /// <summary>
        /// Searches only the cursor of the given type, passing dbObjectName as the schema filter of
        /// TryFindModel. Returns null when the type has no cursor or when nothing matches.
        /// </summary>
        protected IDbObjectModel FindModelOfType(DbObjectType type, string dbObjectName, string Uid)
        {
            IDbObjectModel model;
            return !this.cursors.ContainsKey(type) || !this.TryFindModel(this.cursors[type], dbObjectName, Uid, out model) ? (IDbObjectModel) null : model;
        }

        /// <summary>
        /// Tries each cursor in ascending DbObjectType order, because SortedList keeps its keys
        /// sorted, and returns the first match. When two parent types hold the same UID, the lower
        /// type wins.
        /// </summary>
        protected IDbObjectModel FindModelInAnyType(string schema, string Uid)
        {
            foreach (KeyValuePair<DbObjectType, OwnedObjectReaderBase.ModelCursorState> entry in this.cursors)
            {
                IDbObjectModel model;
                if (this.TryFindModel(entry.Value, schema, Uid, out model))
                    return model;
            }
            return (IDbObjectModel) null;
        }

        /// <summary>
        /// Searches from the cursor's saved position. The advanced position is written back only on
        /// a match, so a miss leaves the cursor where it was for the next row.
        /// </summary>
        private bool TryFindModel(OwnedObjectReaderBase.ModelCursorState cursor, string schema, string uid, out IDbObjectModel model)
        {
            int position = cursor.Position;
            model = schema == null
                ? LookupReaderBase.FindModelByUid(cursor.Models, uid, ref position)
                : LookupReaderBase.FindModelByUidInSchema(cursor.Models, uid, schema, ref position);
            if (model != null)
            {
                cursor.Position = position;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Builds a data type reference from the named column, then fills scale, precision and
        /// length from catalog columns of the same row. The reader's query must therefore also
        /// return DATA_SCALE, DATA_PRECISION, DATA_LENGTH and CHAR_LENGTH.
        /// </summary>
        protected IDbObjectReference ReadDataTypeReference(IDataReader reader, string columnName)
        {
            OracleObjectReaderBase.ReferenceNameHolder holder = new OracleObjectReaderBase.ReferenceNameHolder();
            holder.ObjectName = reader.GetString(reader.GetOrdinal(columnName));
            // The holder's method is passed as the ReferenceCreator, so any reference the type
            // helper creates through it carries the column's type name.
            IDbObjectReference typeReference = this.Context.TypeHelper.CreateTypeReference(
                (IEnumerable<System.Tuple<DataTypeModelProperty, string>>)
                new List<Tuple<DataTypeModelProperty, string>>()
                {
                    Tuple.Create<DataTypeModelProperty, string>(DataTypeModelProperty.Name, holder.ObjectName)
                },
                this.Context.ServerInfo, new ReferenceCreator(holder.CreateNamedReference));
            // When the reference has no object, only the reference is returned and no sizes are
            // applied.
            OracleDataTypeModel dataType = (OracleDataTypeModel) typeReference.Object;
            if (dataType != null)
            {
                // DBNull values are skipped, so an absent scale or precision stays null instead of
                // becoming 0.
                object value = reader.GetValue(reader.GetOrdinal("DATA_SCALE"));
                if (!Convert.IsDBNull(value))
                    dataType.Scale = new int?(Convert.ToInt32(value));
                value = reader.GetValue(reader.GetOrdinal("DATA_PRECISION"));
                if (!Convert.IsDBNull(value))
                    dataType.Precision = new int?(Convert.ToInt32(value));
                // For string types on servers whose ServerVersionNumber is 90000 or more, the
                // length comes only from CHAR_LENGTH, so a null CHAR_LENGTH leaves Length unset.
                // Other types, and servers below that number, use DATA_LENGTH.
                if (this.Context.ServerInfo.ServerVersionNumber >= 90000 && dataType.IsString)
                {
                    value = reader.GetValue(reader.GetOrdinal("CHAR_LENGTH"));
                    if (!Convert.IsDBNull(value))
                    {
                        dataType.Length = new int?(reader.GetInt32(reader.GetOrdinal("CHAR_LENGTH")));
                        return typeReference;
                    }
                }
                else
                {
                    value = reader.GetValue(reader.GetOrdinal("DATA_LENGTH"));
                    if (!Convert.IsDBNull(value))
                        dataType.Length = new int?(reader.GetInt32(reader.GetOrdinal("DATA_LENGTH")));
                }
            }
            return typeReference;
        }

        /// <summary>
        /// Holds a name for a ReferenceCreator callback. Its method ignores the names and span it
        /// receives and returns a ReturnTypeSpecification reference with the stored name and the
        /// requested type.
        /// </summary>
        private sealed class ReferenceNameHolder
        {
            public string ObjectName;

            internal IDbObjectReference CreateNamedReference(
                IList<string> names,
                TextSpan span,
                DbObjectType type,
                DbObjectReferenceType description)
            {
                return (IDbObjectReference) new Devart.SytaTor.DbObjectModels.DbObjectReference()
                {
                    Name = this.ObjectName,
                    ReferenceType = DbObjectReferenceType.ReturnTypeSpecification,
                    ObjectType = type
                };
            }
        }
    }

    /// <summary>
    /// Base for readers that create or update models row by row from a catalog query named by the
    /// feature name.
    /// </summary>
    internal abstract class OracleReaderBase : LookupReaderBase
    {
        public OracleReaderBase(string featureName) : base(featureName)
        {
        }

        /// <summary>
        /// Qualifies the named catalog query for the current server and for the schema type of the
        /// connection found at the reader's location, passing keyParameters through.
        /// </summary>
        protected string BuildQuery(string name, string keyParameters)
        {
            IDataConnectionSupport support = this.GetLocation().FindConnectionSupport();
            return CatalogQueryBuilder.BuildQualifiedName(name, this.GetServerInfo(),
                support.SchemaType, keyParameters);
        }
        /// <summary>
        /// Scans the result columns by name, ignoring case and culture. Unlike GetOrdinal, it
        /// returns -1 instead of throwing when the column is missing.
        /// </summary>
        protected int FindFieldIndex(IDataReader reader, string columnName)
        {
            for (int i = 0; i < reader.FieldCount; i++)
            {
                if (string.Compare(reader.GetName(i), columnName, StringComparison.InvariantCultureIgnoreCase) == 0)
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// The new reference sits at the reader's location, and its parent is a Database-type
        /// reference named parentName.
        /// </summary>
        protected IDbObjectReference CreateReference(string parentName, string objectName,
            DbObjectType type, DbObjectReferenceType direction = DbObjectReferenceType.Instance)
        {
            return (IDbObjectReference) new Devart.SytaTor.DbObjectModels.DbObjectReference()
            {
                ReferenceType = direction,
                Name = objectName,
                Location = this.GetLocation(),
                ObjectType = type,
                Parent = this.CreateObjectReference(parentName, DbObjectType.Database, DbObjectReferenceType.Instance)
            };
        }
    }

    /// <summary>
    /// Creates one role model per row and places it directly under the server root.
    /// </summary>
    internal class OracleRoleReader : OracleReaderBase
    {
        public static string DatabaseRoleLabel = "DatabaseRole";
        private IDbObjectModel serverModel;

        public OracleRoleReader() : base(OracleRoleReader.DatabaseRoleLabel)
        {
        }

        public override string GetQuery(string keyParameters) => this.BuildQuery("Role", keyParameters);

        public override void BeforeFetch()
        {
            base.BeforeFetch();
            // Cached here because Read uses the server UID on every row, so Read fails if
            // BeforeFetch has not run.
            this.serverModel = this.Context.GetRootModel(DbObjectType.Server);
        }

        public override void Read(IDataReader reader)
        {
            Devart.SytaTor.DbObjectModels.ObjectModelName name =
                new Devart.SytaTor.DbObjectModels.ObjectModelName(this.Context.NameConverter)
                {
                    Parts = { { "Name", reader.GetString(reader.GetOrdinal("ROLE")) } }
                };
            Devart.SytaTor.DbObjectModels.ObjectModelName objectModelName = name;
            // Both the name and the model take the server UID as root and parent, which ties the
            // role to the server rather than to a schema.
            objectModelName.RootUID = objectModelName.ParentUID = this.serverModel.UID;
            OracleRoleModel oracleRoleModel = new OracleRoleModel(name, this.GetLocation());
            oracleRoleModel.PasswordRequired = reader.GetString(reader.GetOrdinal("PASSWORD_REQUIRED"));
            // PASSWORD_REQUIRED is matched without regard to case. No gives NotAuthenticated, Yes
            // gives Password and EXTERNAL gives External. GLOBAL gives Global only when the server
            // supports SupportsUserAuthentication. Any other value leaves Authentication unset,
            // while PasswordRequired still holds the raw text.
            if (oracleRoleModel.PasswordRequired.Equals("No", StringComparison.InvariantCultureIgnoreCase))
                oracleRoleModel.Authentication = Authentications.NotAuthenticated.ToString();
            else if (oracleRoleModel.PasswordRequired.Equals("Yes", StringComparison.InvariantCultureIgnoreCase))
                oracleRoleModel.Authentication = Authentications.Password.ToString();
            else if (oracleRoleModel.PasswordRequired.Equals("EXTERNAL", StringComparison.InvariantCultureIgnoreCase))
                oracleRoleModel.Authentication = Authentications.External.ToString();
            else if (this.GetServerInfo().IsPropertySupported("SupportsUserAuthentication") &&
                     oracleRoleModel.PasswordRequired.Equals("GLOBAL", StringComparison.InvariantCultureIgnoreCase))
                oracleRoleModel.Authentication = Authentications.Global.ToString();
            oracleRoleModel.RootUID = oracleRoleModel.ParentUID = this.serverModel.UID;
            // The parent reference carries only the Server type and no name.
            oracleRoleModel.Parent = (IDbObjectReference) new Devart.SytaTor.DbObjectModels.DbObjectReference()
                { ObjectType = DbObjectType.Server };
            this.AddModel(oracleRoleModel, null);
        }
    }

    /// <summary>
    /// Adds system privileges granted to roles onto role models that were loaded earlier.
    /// </summary>
    internal class OracleRolePrivilegeReader : RepositoryObjectBase
    {
        public OracleRolePrivilegeReader() : base(DbObjectType.DatabaseRole, "Roles System Privileges")
        {
        }

        public override string GetQuery(string keyParameters) => this.BuildQuery("Roles System Privileges", keyParameters);

        public override void Read(IDataReader reader)
        {
            string uid = reader.GetString(reader.GetOrdinal("ROLE"));
            // The ROLE column is the owner UID, and rows for roles that were not loaded are
            // skipped. The explicit cast throws if the model found is not a principal model.
            OraclePrincipalModel dbObjectModel = (OraclePrincipalModel) this.FindOwnerModel(uid);
            if (dbObjectModel == null)
                return;
            OraclePermissionModel permissionModel =
                new OraclePermissionModel(
                    new Devart.SytaTor.DbObjectModels.ObjectModelName(this.Context.NameConverter),
                    this.GetLocation());
            permissionModel.PermissionType = "GRANT";
            permissionModel.Action = reader.GetString(reader.GetOrdinal("PRIVILEGE"));
            // Only YES, in any case, sets AdminOption. NO or any other text clears it.
            permissionModel.AdminOption =
                reader.GetString(reader.GetOrdinal("ADMIN_OPTION"))
                    .Equals("YES", StringComparison.OrdinalIgnoreCase);
            dbObjectModel.AddSystemPermission(permissionModel);
        }
    }

    internal class OracleRoleUserPrivilegeReader : RepositoryObjectBase
    {
        public OracleRoleUserPrivilegeReader() : base(DbObjectType.DatabaseRole, "Role User Privileges")
        {
        }

        public override string GetQuery(string keyParameters) => this.BuildQuery("Role User Privileges", keyParameters);

        public override void Read(IDataReader reader)
        {
            // Rows are keyed by GRANTED_ROLE, the role that owns the membership. GRANTEE is added
            // to it as a User reference of kind RoleMember, and rows for unknown roles are
            // skipped.
            string uid = reader.GetString(reader.GetOrdinal("GRANTED_ROLE"));
            OraclePrincipalModel principalModel = (OraclePrincipalModel) this.FindOwnerModel(uid);
            if (principalModel == null)
                return;
            this.AddPrincipalReference(principalModel,
                reader.GetString(reader.GetOrdinal("GRANTEE")), DbObjectType.User,
                DbObjectReferenceType.RoleMember);
        }
    }

    /// <summary>
    /// Creates schema models under the server and marks the one named in keyParameters as the
    /// context's root model.
    /// </summary>
    internal class OracleSchemaReader : OracleReaderBase
    {
        private IDbObjectModel serverModel;
        private string rootSchemaName;

        public OracleSchemaReader() : base("Schemas")
        {
        }

        public override string GetQuery(string keyParameters)
        {
            // GetQuery must run before Read, because Read compares each schema name with the value
            // stored here.
            this.rootSchemaName = keyParameters;
            return this.BuildQuery("Schema", keyParameters);
        }

        public override void BeforeFetch()
        {
            base.BeforeFetch();
            this.serverModel = this.Context.GetRootModel(DbObjectType.Server);
        }

        public override void Read(IDataReader reader)
        {
            // The name is read by position, so the schema query's first column must hold the
            // schema name.
            Devart.SytaTor.DbObjectModels.ObjectModelName objectModelName1 =
                new Devart.SytaTor.DbObjectModels.ObjectModelName(this.Context.NameConverter)
                {
                    Parts = { { "Name", reader.GetString(0) } }
                };
            Devart.SytaTor.DbObjectModels.ObjectModelName name = objectModelName1;
            name.RootUID = name.ParentUID = this.serverModel.UID;
            OracleSchemaModel oracleSchemaModel =
                new OracleSchemaModel(objectModelName1, this.GetLocation());
            oracleSchemaModel.Members.LoadUpMask = DbObjectType.Schema;
            this.AddSchema((IDbObjectModel) oracleSchemaModel);
        }

        private void AddSchema(IDbObjectModel model)
        {
            // The comparison is ordinal, so a schema named HR becomes the root only for the key
            // HR, not for hr. A null key never matches a non-null name.
            if (string.Equals(model.Name, this.rootSchemaName, StringComparison.Ordinal))
                this.Context.SetRootModel(model);
            model.Parent = (IDbObjectReference) new Devart.SytaTor.DbObjectModels.DbObjectReference()
                { ObjectType = DbObjectType.Server };
            this.AddModel(model, null);
        }
    }

    internal class OracleServerReader : OracleReaderBase
    {
        public OracleServerReader() : base("Server")
        {
        }

        /// <summary>
        /// Fixed query that selects the connected user name; keyParameters is ignored.
        /// </summary>
        public override string GetQuery(string keyParameters) => "SELECT USER FROM \"PUBLIC\".dual";

        /// <summary>
        /// Fills the existing server root model instead of creating one, and each row overwrites
        /// the same properties.
        /// </summary>
        public override void Read(IDataReader reader)
        {
            OracleServerModel dbObjectModel =
                (OracleServerModel) this.Context.GetRootModel(DbObjectType.Server);
            Devart.SytaTor.IServerInformation serverInfo =
                this.Context.ServerInfo;
            dbObjectModel.ServerVersion = serverInfo.ServerVersionNumber;
            Devart.SytaTor.IDataConnectionSupport connectionSupport =
                dbObjectModel.Location.FindConnectionSupport();
            // Uses the data connection's name when there is a named connection, and the server
            // identity otherwise.
            dbObjectModel.ServerName = connectionSupport.DataConnection?.Name ??
                                       connectionSupport.ServerIdentity;
            dbObjectModel.CurrentUser = reader.GetString(reader.GetOrdinal("USER"));
        }
    }

    /// <summary>
    /// Adds index-organized table properties to table models that were already loaded, for the
    /// object type given to the constructor.
    /// </summary>
    internal class OracleTableReader : RepositoryObjectBase
    {
        public OracleTableReader(DbObjectType objectType) : base(objectType, "Table IOT Properties")
        {
        }

        public override string GetQuery(string keyParameters) => this.BuildQuery(this.Name, keyParameters);

        public override void Read(IDataReader reader)
        {
            string uid = reader.GetString(reader.GetOrdinal("TABLE_NAME"));
            // Rows whose owner is missing, or is not a base table model, are skipped. The pattern
            // check avoids a failing cast.
            if (!(this.FindOwnerModel(uid) is OracleBaseTableModel dbObjectModel))
                return;
            dbObjectModel.Threshold = reader.GetInt32(reader.GetOrdinal("PCT_THRESHOLD"));
            // INCLUDE_COLUMN arrives 1-based and is stored 0-based. A value of 3 becomes index 2,
            // and 0 becomes -1.
            dbObjectModel.IncludeColumnIndex = reader.GetInt32(reader.GetOrdinal("INCLUDE_COLUMN")) - 1;
            string str = reader.GetString(reader.GetOrdinal("IOT_TYPE"));
            // IOT_OVERFLOW sets UseOverflow, any other non-empty type sets Mapping, and an empty
            // value sets neither.
            if (!string.IsNullOrEmpty(str))
            {
                if (str == "IOT_OVERFLOW")
                    dbObjectModel.UseOverflow = true;
                else
                    dbObjectModel.Mapping = true;
            }
            dbObjectModel.TablespaceName = reader.GetString(reader.GetOrdinal("TABLESPACE_NAME"));
            // Physical options are read from the same row, so the query must include their
            // columns. The server version is widened to long for Initialize.
            PhysicalOptions physicalOptions = new PhysicalOptions(true);
            physicalOptions.Initialize(reader, (IDbObjectModel) dbObjectModel,
                (long) this.GetServerInfo().ServerVersionNumber);
            dbObjectModel.PhysicalOptions = physicalOptions;
        }
    }

    /// <summary>
    /// Creates one GRANT permission model per row, owned by the role and targeting the table, and
    /// places it under the server rather than under the table.
    /// </summary>
    internal class OracleTableRolePrivilegeReader : OracleReaderBase
    {
        private IDbObjectModel serverModel;

        public OracleTableRolePrivilegeReader() : base("Table Role Privileges")
        {
        }

        public override string GetQuery(string keyParameters) => this.BuildQuery("Table Role Privileges", keyParameters);

        public override void BeforeFetch()
        {
            base.BeforeFetch();
            this.serverModel = this.Context.GetRootModel(DbObjectType.Server);
        }

        public override void Read(IDataReader reader)
        {
            OraclePermissionModel permissionModel =
                new OraclePermissionModel(
                    new Devart.SytaTor.DbObjectModels.ObjectModelName(this.Context.NameConverter),
                    this.GetLocation());
            permissionModel.PermissionType = "GRANT";
            permissionModel.Action = reader.GetString(reader.GetOrdinal("PRIVILEGE"));
            string str1 = reader.GetString(reader.GetOrdinal("ROLE"));
            permissionModel.Owner =
                this.CreateObjectReference(str1, DbObjectType.DatabaseRole, DbObjectReferenceType.Instance);
            string str2 = reader.GetString(reader.GetOrdinal("TABLE_NAME"));
            permissionModel.Target =
                this.CreateObjectReference(str2, DbObjectType.Table, DbObjectReferenceType.Instance);
            string str3 = reader.GetString(reader.GetOrdinal("OWNER"));
            // The table owner becomes a Database-type parent of the target reference, which
            // qualifies the table name.
            permissionModel.Target.Parent =
                this.CreateObjectReference(str3, DbObjectType.Database, DbObjectReferenceType.Instance);
            permissionModel.RootUID = permissionModel.ParentUID = this.serverModel.UID;
            permissionModel.Parent = (IDbObjectReference) new Devart.SytaTor.DbObjectModels.DbObjectReference()
                { ObjectType = DbObjectType.Server };
            this.AddModel((IDbObjectModel) permissionModel, null);
        }
    }

    /// <summary>
    /// Builds one validity period model per row and attaches it to the table named in the row.
    /// </summary>
    internal class OracleTemporalValidityReader : RepositoryObjectBase
    {
        public OracleTemporalValidityReader() : base(DbObjectType.Table, "Temporal Validity Period of Table")
        {
        }

        public override string GetQuery(string keyParameters) =>
            this.BuildQuery("Temporal Validity Period of Table", keyParameters);

        public override void Read(IDataReader reader)
        {
            OracleTemporalValidityPeriodModel model =
                new OracleTemporalValidityPeriodModel(
                    new Devart.SytaTor.DbObjectModels.ObjectModelName(this.Context.NameConverter), this.GetLocation());
            model.Name = reader.GetString(reader.GetOrdinal("periodname"));
            string str1 = reader.GetString(reader.GetOrdinal("periodstart"));
            string str2 = reader.GetString(reader.GetOrdinal("periodend"));
            // The start and end columns are kept as references by name, not as resolved column
            // models.
            model.StartColumn = this.CreateObjectReference(str1, DbObjectType.Column, DbObjectReferenceType.Instance);
            model.EndColumn = this.CreateObjectReference(str2, DbObjectType.Column, DbObjectReferenceType.Instance);
            string str3 = reader.GetString(reader.GetOrdinal("table_name"));
            this.AttachToOwner((IDbObjectModel) model, str3);
        }
    }

    /// <summary>
    /// Creates collection type models from rows and places each one under the root database model.
    /// </summary>
    internal class OracleTableTypeReader : OracleReaderBase
    {
        public static string TableTypesLabel = "Table Types";
        private IDbObjectModel databaseModel;

        public OracleTableTypeReader() : base(OracleTableTypeReader.TableTypesLabel)
        {
        }

        public override string GetQuery(string keyParameters) => this.BuildQuery("TableType", keyParameters);

        public override void BeforeFetch()
        {
            base.BeforeFetch();
            // Cached because Read uses the database model's UID and name for every row.
            this.databaseModel = this.Context.GetRootModel(DbObjectType.Database);
        }

        public override void Read(IDataReader reader)
        {
            OracleTableTypeReader.ElementTypeHolder elementType = new OracleTableTypeReader.ElementTypeHolder();
            OracleTableTypeModel oracleTableTypeModel =
                new OracleTableTypeModel(
                    new Devart.SytaTor.DbObjectModels.ObjectModelName(this.Context.NameConverter), this.GetLocation());
            oracleTableTypeModel.Name = reader.GetString(reader.GetOrdinal("type_name"));
            oracleTableTypeModel.Status = reader.GetString(reader.GetOrdinal("status"));
            oracleTableTypeModel.CreateDate = reader.GetDateTime(reader.GetOrdinal("created"));
            oracleTableTypeModel.ModifyDate = reader.GetDateTime(reader.GetOrdinal("last_ddl_time"));
            elementType.ElementTypeName = reader.GetString(reader.GetOrdinal("elem_type_name"));
            string str = reader.GetString(reader.GetOrdinal("elem_type_owner"));
            // A non-empty element owner records the element type name and owner on the model. When
            // the owner is empty, the name is still used below for the data type reference.
            if (!string.IsNullOrEmpty(str))
            {
                oracleTableTypeModel.TypeName = elementType.ElementTypeName;
                oracleTableTypeModel.TypeOwner = str;
            }
            oracleTableTypeModel.TypeModification = reader.GetString(reader.GetOrdinal("elem_type_mod"));
            oracleTableTypeModel.ArraySize = reader.GetInt32(reader.GetOrdinal("upper_bound"));
            // The data type is built from the element type name through the holder's callback.
            // Sizes then come from SCALE, PRECISION and LENGTH of the same row.
            IDbObjectReference dbObjectReference = this.Context.TypeHelper.CreateTypeReference(
                (IEnumerable<System.Tuple<DataTypeModelProperty, string>>)
                new List<Tuple<DataTypeModelProperty, string>>()
                {
                    Tuple.Create<DataTypeModelProperty, string>(DataTypeModelProperty.Name, elementType.ElementTypeName)
                },
                this.Context.ServerInfo, new ReferenceCreator(elementType.CreateNamedReference));
            OracleDataTypeModel oracleDataTypeModel = (OracleDataTypeModel) dbObjectReference.Object;
            if (oracleDataTypeModel != null)
            {
                object obj = reader.GetValue(reader.GetOrdinal("SCALE"));
                // Compared against DBNull.Value, so missing sizes stay null rather than becoming
                // 0.
                if (obj != DBNull.Value)
                    oracleDataTypeModel.Scale = new int?(Convert.ToInt32(obj));
                obj = reader.GetValue(reader.GetOrdinal("PRECISION"));
                if (obj != DBNull.Value)
                    oracleDataTypeModel.Precision = new int?(Convert.ToInt32(obj));
                // Like SCALE and PRECISION, a null LENGTH leaves the length unset.
                obj = reader.GetValue(reader.GetOrdinal("LENGTH"));
                if (obj != DBNull.Value)
                    oracleDataTypeModel.Length = new int?(Convert.ToInt32(obj));
            }
            oracleTableTypeModel.DataType = dbObjectReference;
            oracleTableTypeModel.RootUID = oracleTableTypeModel.ParentUID = this.databaseModel.UID;
            // The parent is a Database reference named after the root database model, whose UID
            // also serves as root and parent UID.
            oracleTableTypeModel.Parent = this.CreateObjectReference(this.databaseModel.Name, DbObjectType.Database,
                DbObjectReferenceType.Instance);
            this.AddModel((IDbObjectModel) oracleTableTypeModel, null);
        }

        /// <summary>
        /// Works the same way as ReferenceNameHolder: the reference it returns carries the element
        /// type name, whatever names are passed in.
        /// </summary>
        private sealed class ElementTypeHolder
        {
            public string ElementTypeName;

            internal IDbObjectReference CreateNamedReference(
                IList<string> names,
                TextSpan span,
                DbObjectType type,
                DbObjectReferenceType description)
            {
                return (IDbObjectReference) new Devart.SytaTor.DbObjectModels.DbObjectReference()
                {
                    Name = this.ElementTypeName,
                    ReferenceType = DbObjectReferenceType.ReturnTypeSpecification,
                    ObjectType = type
                };
            }
        }
    }
}
