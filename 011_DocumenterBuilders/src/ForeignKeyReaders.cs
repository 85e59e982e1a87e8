/*
 * Loads Oracle foreign keys in two passes. TableForeignKeyReader builds one foreign key model per
 * constraint row and attaches it to its table. ForeignKeyColumnReader then adds the local and
 * referenced column references to those models. The column reader fetches the matching foreign key
 * collection in BeforeFetch and looks up each row's constraint in it, so the foreign keys have to
 * be read first; rows whose constraint isn't found are skipped.
 */
using System;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using Devart.SytaTor;
using Devart.SytaTor.DbObjectModels;
using Devart.SytaTor.DbObjectModels.Oracle;
using Devart.SytaTor.Repository;

namespace DocumenterBuilders
{
	internal class ForeignKeyColumnReader : RepositoryObjectBase
	{
		private IDescribeModelCollection foreignKeys;
		/// <summary>
		/// Kept across Read calls and passed by reference to FindModel, so whatever value FindModel
		/// leaves carries into the next row's lookup.
		/// </summary>
		private int lookupPosition;

    public ForeignKeyColumnReader(DbObjectType objectType)
			: base(objectType, "Foreign Key Columns")
		{
		}

    public override void BeforeFetch()
    {
      base.BeforeFetch();
      // The collection key combines the owner type flag with ForeignKey, for example Table |
      // ForeignKey; every Read call searches this collection.
      foreignKeys = Context.GetCollection(this, ownerType | DbObjectType.ForeignKey);
    }

    public override string GetQuery(string commandText)
		{
			if (this.ownerType == DbObjectType.Table)
			{
				return BuildQuery("ForeignKeyColumns/Table", commandText);
			}
			
			if (this.ownerType == DbObjectType.MaterializedView)
			{
				return BuildQuery("ForeignKeyColumns/MView", commandText);
			}

			// Only tables and materialized views have a column query; any other owner type fails
			// here.
			throw new InvalidOperationException();
		}

		public override void Read(IDataReader reader)
		{
      string tableName = reader.GetString(reader.GetOrdinal("table_name"));
      string constraintName = reader.GetString(reader.GetOrdinal("constraint_name"));

      var fkModel = ReaderExtensions.FindModel(foreignKeys, tableName, constraintName, ref lookupPosition) as OracleForeignKeyModel;
			if (fkModel == null)
				return; //Go to the next entry.

      string columnName = reader.GetString(reader.GetOrdinal("column_name"));
      string refColumnName = reader.GetString(reader.GetOrdinal("ref_column"));

      IDbObjectReference column = CreateDbObjectReference(columnName, DbObjectType.Column, DbObjectReferenceType.ForeignKeyColumn);
      // The local column is parented to the table that owns the constraint, while the referenced
      // column below is parented to the constraint's target table.
      column.Parent = fkModel.Parent;
      fkModel.AddReference(column);

      column = CreateDbObjectReference(refColumnName, DbObjectType.Column, DbObjectReferenceType.ReferencedColumn);
      column.Parent = fkModel.TargetTable;
      fkModel.AddReference(column);
		}
	}

	internal class TableForeignKeyReader : RepositoryObjectBase
	{
    public TableForeignKeyReader()
			: base(DbObjectType.Table, "Table Foreign Keys")
		{
		}

		public override string GetQuery(string commandText)
		{
			return BuildQuery("Table Foreign Keys", commandText);
		}

		public override void Read(IDataReader reader)
		{
			// The name starts empty and is set from CONSTRAINT_NAME below.
			var model = new OracleForeignKeyModel(new ObjectModelName(Context.NameConverter, null), GetModelContext());

			string owner = reader.GetString(reader.GetOrdinal("R_OWNER"));
			string table = reader.GetString(reader.GetOrdinal("r_table"));

      model.TargetTable = CreateReference(owner, table, DbObjectType.Table, DbObjectReferenceType.ReferencedTable);

      model.Name = reader.GetString(reader.GetOrdinal("CONSTRAINT_NAME"));
			model.DeleteRule = reader.GetString(reader.GetOrdinal("DELETE_RULE"));
      // STATUS, VALIDATED and RELY use exact, case-sensitive comparison, while BAD accepts YES in
      // any letter case.
      model.IsEnabled = reader.GetString(reader.GetOrdinal("STATUS")) == "ENABLED";
      model.IsValidate = reader.GetString(reader.GetOrdinal("VALIDATED")) == "VALIDATED";
      model.IsRely = String.Equals(reader.GetString(reader.GetOrdinal("RELY")), "RELY", StringComparison.Ordinal);
      model.Deferrable = reader.GetString(reader.GetOrdinal("DEFERRABLE"));
      model.Deferred = reader.GetString(reader.GetOrdinal("DEFERRED"));
      model.IsBad = String.Equals(reader.GetString(reader.GetOrdinal("BAD")), "YES", StringComparison.OrdinalIgnoreCase);
      model.Generated = reader.GetString(reader.GetOrdinal("GENERATED"));
			model.Modified = reader.GetDateTime(reader.GetOrdinal("last_change"));
      model.ReferencedConstraintName = reader.GetString(reader.GetOrdinal("R_CONSTRAINT_NAME"));

      string tableName = reader.GetString(reader.GetOrdinal("TABLE_NAME"));
      // Nothing else here stores the model; AttachToOwner receives it together with the owning
      // table's name.
      AttachToOwner(model, tableName);
    }
	}
}
