/*
 * Builds an Oracle array-type model from each row of the "ArrayType" catalog query and registers
 * it directly under the database root. BeforeFetch must run before any Read, because Read takes
 * its parent UID and parent reference from the root model that BeforeFetch caches. Each row
 * supplies the name, status, dates, element type, type modifier and upper bound. It also supplies
 * a type reference whose data type model gets scale, precision and length only when those columns
 * are not NULL.
 */
namespace DocumenterBuilders
{
    using Devart.SytaTor.DbObjectModels.Oracle;
    using Devart.SytaTor;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using Devart.SytaTor.DbObjectModels;
    using DT = Devart.SytaTor.DbObjectType;
    using CT = Devart.SytaTor.DataTypeModelProperty;
    internal class ArrayTypeReader : OracleReaderBase
    {
        /// <summary>
        /// Title handed to the base constructor as this reader's name.
        /// </summary>
        public static string ArrayTypesTitle =
            "Array Types";

        /// <summary>
        /// Database root model cached by BeforeFetch; Read dereferences it, so it must be set
        /// before the first row is read.
        /// </summary>
        IDbObjectModel parent;

        public ArrayTypeReader()
            : base(ArrayTypesTitle)
        { }

        public override string GetQuery(string filter)
        {
            return this.BuildQuery("ArrayType", filter);
        }

        public override void BeforeFetch()
        {
            base.BeforeFetch();
            this.parent = this.Context.GetRootModel(DT.Database);
        }

        public override void Read(IDataReader reader)
        {
            var item = new OracleArrayTypeModel(new ObjectModelName(this.Context.NameConverter, (IServerInformation)null), this.DefaultDatabaseName());

            item.Name = reader.GetString(reader.GetOrdinal("type_name"));
            item.Status = reader.GetString(reader.GetOrdinal("status"));
            item.CreateDate = reader.GetDateTime(reader.GetOrdinal("created"));
            item.ModifyDate = reader.GetDateTime(reader.GetOrdinal("last_ddl_time"));

            var elemTypeName = reader.GetString(reader.GetOrdinal("elem_type_name"));
            var elemTypeOwner = reader.GetString(reader.GetOrdinal("elem_type_owner"));
            // Name and owner are stored on the model only when an owner comes back; the element
            // name is still used for the type reference below either way.
            if (!string.IsNullOrEmpty(elemTypeOwner))
            {
                item.TypeName = elemTypeName;
                item.TypeOwner = elemTypeOwner;
            }

            item.TypeModification = reader.GetString(reader.GetOrdinal("elem_type_mod"));
            item.ArraySize = reader.GetInt32(reader.GetOrdinal("upper_bound"));

            // The type reference is built from a single Name property; the callback turns whatever
            // object type the helper resolves into a Type reference named after the element type.
            var properties =
                new List<Tuple<CT, string>>
            {
                Tuple.Create(CT.Name, elemTypeName)
            };
            IDbObjectReference dataType = this.Context.TypeHelper.CreateTypeReference(properties, this.Context.ServerInfo,
                    (names, span, type, description) =>
                    {
                        return new DbObjectReference
                        {
                            Name = elemTypeName,
                            ReferenceType = DbObjectReferenceType.Type,
                            ObjectType = type
                        };
                    });

            // The direct cast gives null when the reference carries no object, which the check
            // below relies on to skip the size columns.
            var dataTypeModel = (OracleDataTypeModel)dataType.Object;
            // Scale, precision and length are copied only when present, because NULL means
            // unspecified.
            if (dataTypeModel != null)
            {
                object value = reader.GetValue(reader.GetOrdinal("SCALE"));
                if (value != DBNull.Value)
                {
                    dataTypeModel.Scale = Convert.ToInt32(value);
                }

                value = reader.GetValue(reader.GetOrdinal("PRECISION"));
                if (value != DBNull.Value)
                {
                    dataTypeModel.Precision = Convert.ToInt32(value);
                }

                value = reader.GetValue(reader.GetOrdinal("LENGTH"));
                if (value != DBNull.Value)
                {
                    dataTypeModel.Length = Convert.ToInt32(value);
                }
            }

            item.DataType = dataType;

            // Root and parent UID are both the database root, so the array type sits one level
            // under the database.
            item.RootUID = item.ParentUID = this.parent.UID;
            item.Parent = this.CreateReference(this.parent.Name, DT.Database, 0);

            this.AddObject(item, null);

        }
    }
}
