/*
 * Reads Oracle synonyms into models placed under the database root model obtained in BeforeFetch,
 * taking the name, database link, status and dates from each row.
 */
using System;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using Devart.SytaTor;
using Devart.SytaTor.DbObjectModels;
using Devart.SytaTor.DbObjectModels.Oracle;

namespace DocumenterBuilders
{
  internal class SynonymReader : OracleReaderBase
	{
		private IDbObjectModel databaseModel;

		public SynonymReader()
			: base("Synonyms")
		{

		}

    public override void BeforeFetch()
    {
      base.BeforeFetch();
      databaseModel = Context.GetRootModel(DbObjectType.Database);
    }

    public override string GetQuery(string commandText)
		{
			return BuildQuery("Synonym", commandText);
		}

		public override void Read(IDataReader reader)
		{
			var name = new ObjectModelName(Context.NameConverter, null);
			name.Parts.Add("Name", reader.GetString(reader.GetOrdinal("object_name")));
			// Root and parent UIDs both point at the database model, making the database the
			// direct parent.
			name.RootUID = name.ParentUID = databaseModel.UID;
			var synonymModel = new OracleSynonymModel(name, GetModelContext());

			synonymModel.DbLink = reader.GetString(reader.GetOrdinal("db_link"));
			synonymModel.Status = reader.GetString(reader.GetOrdinal("STATUS"));
			// CREATED and LAST_DDL_TIME are read through GetValueOrDefault with DateTime.MinValue
			// as the default, unlike the columns above that are read directly with GetString.
			synonymModel.CreateDate = ReaderExtensions.GetValueOrDefault(reader, "CREATED", System.DateTime.MinValue);
			synonymModel.ModifyDate = ReaderExtensions.GetValueOrDefault(reader, "LAST_DDL_TIME", System.DateTime.MinValue);

      // The parent reference names the database and also carries the database model object.
      synonymModel.Parent = CreateDbObjectReference(databaseModel.Name, DbObjectType.Database, DbObjectReferenceType.None);
			synonymModel.Parent.Object = databaseModel;

			AddModelToRepository(synonymModel, null);
		}
	}
}
