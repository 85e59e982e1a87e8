/*
 * Creates one Oracle user model per row and places it under the server root model that BeforeFetch
 * captures, so BeforeFetch must run before Read. The user model's name has a single Name part and
 * no schema. Except for USERNAME and CREATED, each column is looked up with FindFieldIndex, and a
 * property is set only when its column exists. This lets one reader work with result sets that
 * have different columns.
 */
using System;
using System.Data;
using Devart.SytaTor;
using Devart.Shell;
using Devart.SytaTor.DbObjectModels.Oracle;
using Devart.SytaTor.DbObjects.Oracle;

namespace DocumenterBuilders
{
    internal class UsersReader : OracleReaderBase
    {
        private IDbObjectModel serverModel;

        public UsersReader()
            : base(UserLabel)
        {
        }

        public override string GetQuery(string schemaName)
        {
            return BuildQuery("User", schemaName);
        }

        public override void BeforeFetch()
        {
            base.BeforeFetch();
            serverModel = Context.GetRootModel(
                DbObjectType.Server);
        }

        public override void Read(IDataReader reader)
        {
            Devart.SytaTor.DbObjectModels.ObjectModelName
                objectModelName =
                    new Devart.SytaTor.DbObjectModels.ObjectModelName(
                        Context.NameConverter, null)
                    {
                        Parts =
                        {
                            {
                                "Name",
                                reader.GetString(
                                    reader.GetOrdinal("USERNAME"))
                            }
                        }
                    };
            objectModelName.RootUID = objectModelName.ParentUID = serverModel.UID;

            OracleUserModel model = new OracleUserModel(
                objectModelName, GetLocation());
            model.Created = reader.GetDateTime(
                reader.GetOrdinal("CREATED"));
            // An index of -1 means the column is missing, and the property keeps its default.
            int value = FindFieldIndex(reader, "ACCOUNT_STATUS");
            if (value != -1)
            {
                model.AccountStatus = reader.GetString(
                    value);
            }
            value = FindFieldIndex(
                reader, "PASSWORD");
            if (value != -1)
            {
                // The comparisons are exact and case-sensitive. "EXTERNAL" gives External.
                // "GLOBAL" gives Global only on servers that support user authentication. Any
                // other value gives Password, including "GLOBAL" on a server without that support.
                string temp = reader.GetString(
                    value);
                if (temp.Equals(@"EXTERNAL"))
                {
                    model.Authentication =
                        Authentications.External.
                            ToString();
                }
                else if (
                    Context.ServerInfo.IsPropertySupported(
                        "SupportsUserAuthentication") &&
                    temp.Equals(@"GLOBAL"))
                {
                    model.Authentication =
                        Authentications.Global.ToString
                            ();
                }
                else
                {
                    model.Authentication =
                        Authentications.Password.ToString
                            ();
                }
            }
            else
            {
                // With no PASSWORD column at all, the authentication is OracleDatabase.
                model.Authentication = Authentications.
                    OracleDatabase.ToString();
            }

            value = FindFieldIndex(reader,
                "DEFAULT_TABLESPACE");
            if (value != -1)
            {
                model.DefaultTablespace = reader.GetString(
                    value);
            }
            value = FindFieldIndex(reader, "EXTERNAL_NAME");
            if (value != -1)
            {
                model.ExternalName = reader.GetString(value);
            }
            value = FindFieldIndex(reader, "PROFILE");
            if (value != -1)
            {
                model.Profile = reader.GetString(value);
            }

            value = FindFieldIndex(reader,
                "TEMPORARY_TABLESPACE");
            if (value != -1)
            {
                model.TemporaryTablespace = reader.GetString(
                    value);
            }
            // The parent reference has only its type, copied from the server model, and its Object
            // is set directly to the server model.
            model.Parent = new Devart.SytaTor.DbObjectModels.DbObjectReference
            {
                ObjectType = (serverModel.Type)
            };
            model.Parent.Object = serverModel;
            AddModel(model);
        }

        public static string UserLabel = "User";
    }
}
