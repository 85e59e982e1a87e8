/*
 * Turns each row of the "Columns of View" query into a column model carrying the column's name and
 * a built-in type reference. It then attaches the column through AddChildModel under the view
 * named in TABLE_NAME.
 */
using Devart.SytaTor;
using Devart.SytaTor.DbObjectModels;
using Devart.SytaTor.DbObjectModels.Oracle;
using Devart.SytaTor.Repository;
using Devart.Shell;
using System;
using System.Data;
using System.Text;


namespace Devart.SytaTor.DataGeneration.Oracle
{
	internal class ViewColumnsFetcher : ColumnsFetcherBase
	{
		/// <summary> MetadataFetcher </summary>
		public ViewColumnsFetcher() : base(DbObjectType.View, "Columns of View")
		{
		}

		/// <summary> MetadataFetcher </summary>
		public override string GetQuery(string connection)
		{
			return GetObjectQuery("Columns of View", connection);
		}

		/// <summary> MetadataFetcher </summary>
		public override void Read(IDataReader reader)
		{
			var column = new OracleColumnModel(new ObjectModelName(Context.NameConverter), GetModelLocation());
			string table = reader.GetString(reader.GetOrdinal("TABLE_NAME"));

			column.Name = reader.GetString(reader.GetOrdinal("COLUMN_NAME"));
			// The raw DATA_TYPE text is normalised by ColumnsFetcherBase.RemoveParenthesizedText
			// before it becomes the type name.
			string dataType = ColumnsFetcherBase.RemoveParenthesizedText(reader.GetString(reader.GetOrdinal("DATA_TYPE")));
			// The type is always recorded as a built-in reference that holds only the normalised
			// name, with no owner or size details.
			column.DataType = new DbObjectReference
			{
				Name = dataType,
				ObjectType = DbObjectType.Type,
				ReferenceType = DbObjectReferenceType.BuiltInDataType
			};

			AddChildModel(column, table);
		}
	}
}
