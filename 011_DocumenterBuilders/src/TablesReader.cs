/*
 * Builds one Oracle table model per row and places it under the root database model. The common
 * table properties come from ReadTableProperties. Object-type, backup, flashback, result-cache and
 * clustering details are then set, and each optional column is read only when the server reports
 * support for that feature. Every finished model is passed to AddModel.
 */
using System.Data;
using Devart.Shell;
using Devart.SytaTor.DbObjectModels.Oracle;
using Devart.SytaTor.Repository;
using Devart.SytaTor;

namespace DocumenterBuilders
{
    internal class TablesReader : TableModelReaderBase
    {
        public TablesReader()
            : base("Tables")
        {
        }

        public override string GetQuery(string schemaName)
        {
            return BuildQuery("Table", schemaName);
        }

        public override void Read(IDataReader reader)
        {
            // The name has two parts: the schema, taken from the root model's name, and the table
            // name. Root and parent UIDs both point to the root model.
            Devart.SytaTor.DbObjectModels.ObjectModelName objectModelName =
                new Devart.SytaTor.DbObjectModels.ObjectModelName(Context.NameConverter, null)
                {
                    Parts =
                        {
                            { "Schema", rootModel.Name },
                            {
                                "Name",
                                reader.GetString(
                                    reader.GetOrdinal("TABLE_NAME"))
                            }
                        }
                };
            objectModelName.RootUID = objectModelName.ParentUID = rootModel.UID;

            OracleTableModel model = new OracleTableModel(objectModelName,
                GetLocation());
            ReadTableProperties(reader, model);

            // A non-empty TABLE_TYPE means the table is built on an object type. For example, a
            // value of "PERSON_T" sets IsObjectBased, while an empty value leaves it false.
            model.ObjectName = reader.GetString(reader.GetOrdinal("TABLE_TYPE"));
            if (!string.IsNullOrEmpty(model.ObjectName))
            {
                model.IsObjectBased = true;
            }
            model.ObjectOwnerName = reader.GetString(reader.GetOrdinal("TABLE_TYPE_OWNER"));
            // The OBJECT_ID_TYPE column is upper-cased before it is compared, so both
            // "user-defined" and "USER-DEFINED" set the flag.
            model.ObjectIdentifierIsPrimaryKey =
                reader.GetString(
                    reader.GetOrdinal(
                        "OBJECT_ID_TYPE")).ToUpper() ==
                @"USER-DEFINED";
            // A case-insensitive compare with "Y", so "y" and "Y" mean backed up, and "N" does
            // not.
            model.IsBackedUp =
                string.Compare(
                    reader.GetString(
                        reader.GetOrdinal(
                            "BACKED_UP")), "Y", true) ==
                0;
            // Each feature check limits the read to servers whose query returns that column. The
            // index tests store an empty string when the ordinal is -1.
            if (Context.ServerInfo.IsPropertySupported("SupportsTableFlashbackArchive"))
            {
                int index =
                    reader.GetOrdinal(
                        "FLASHBACK_ARCHIVE_NAME");
                model.FlashbackArchiveName = index == -1 ? string.Empty : reader.GetString(index);
            }
            if (Context.ServerInfo.IsPropertySupported("SupportsResultCacheTableProperty"))
            {
                int index = reader.GetOrdinal("result_cache");
                model.ResultCache = index == -1 ? string.Empty : reader.GetString(index);
            }
            if (Context.ServerInfo.IsPropertySupported("SupportsAttributeClustered"))
            {
                // This compare is case-sensitive, so only an exact "YES" sets
                // IsAttributeClustered.
                model.IsAttributeClustered = reader.GetString(
                    reader.GetOrdinal("CLUSTERING")) == "YES";
            }

            // The parent reference is resolved by hand to the root model, instead of being left
            // for a later name lookup.
            model.Parent = CreateObjectReference(rootModel.Name,
                DbObjectType.Database,
                DbObjectReferenceType.None);
            model.Parent.Object = rootModel;
            AddModel(model);
        }
    }
}
