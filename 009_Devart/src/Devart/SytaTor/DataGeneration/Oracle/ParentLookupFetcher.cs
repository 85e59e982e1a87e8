/*
 * Resolves fetched rows against models of one or more parent object types fetched earlier.
 * BeforeFetch wraps the context's collection for each constructor-given type in a ModelCursor,
 * skipping types that have no collection. FindParentModel searches a single type's collection,
 * while FindModel and FindRootModel search all of them. CreateDataTypeReference turns a row's type
 * column and its scale, precision and length columns into a data-type reference.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Devart.SytaTor;
using Devart.SytaTor.DbObjectModels;
using Devart.SytaTor.DbObjectModels.Oracle;
using Devart.SytaTor.Repository;


namespace Devart.SytaTor.DataGeneration.Oracle
{
	/// <summary> MetadataFetcher </summary>
	internal abstract class ParentLookupFetcher : ChildObjectFetcher
	{
		private Devart.SytaTor.DbObjectType[] parentTypes;
		/// <summary>
		/// SortedList orders entries by type value, so FindModel searches in that order rather than
		/// the constructor's order.
		/// </summary>
		private SortedList<Devart.SytaTor.DbObjectType, ModelCursor> parentCollections;

		/// <summary> MetadataFetcher </summary>
		protected ParentLookupFetcher(string name, params DbObjectType[] parentTypes) : base(null, name)
		{
			this.parentTypes = parentTypes;
		}

		/// <summary> MetadataFetcher </summary>
		public override void BeforeFetch()
		{
			base.BeforeFetch();
			// Lookups depend on BeforeFetch having run, because until then this list is null.
			parentCollections = new SortedList<DbObjectType, ModelCursor>();
			foreach (var item in parentTypes)
			{
				var models = Context.GetCollection(this, item);
				if (models != null)
				{
					parentCollections.Add(item, new ModelCursor(models));
				}
			}
		}

		/// <summary> MetadataFetcher </summary>
		protected override Devart.SytaTor.IDbObjectModel FindRootModel(string name)
		{
			return FindModel(null, name);
		}

		/// <summary> MetadataFetcher </summary>
		protected Devart.SytaTor.IDbObjectModel FindParentModel(DbObjectType objectType, string schemaName, string name)
		{
			IDbObjectModel model;
			ModelCursor cursor;
			// A type with no collection registered in BeforeFetch yields null rather than
			// throwing.
			if (!parentCollections.TryGetValue(objectType, out cursor))
				return null;
			return TryFind(cursor, schemaName, name, out model) ? model : null;
		}

		/// <summary> MetadataFetcher </summary>
		protected Devart.SytaTor.IDbObjectModel FindModel(string schemaName, string name)
		{
			// The first collection, in key order, that has a match wins.
			foreach (var item in parentCollections)
			{
				IDbObjectModel model;
				if (TryFind(item.Value, schemaName, name, out model))
				{
					return model;
				}
			}
			return null;
		}

		private bool TryFind(ModelCursor cursor, string schemaName, string name, out Devart.SytaTor.IDbObjectModel model)
		{
			// The search starts at the cursor's stored Position, and start is passed by ref to the
			// name lookup.
			var start = cursor.Position;
			// A null schema name searches by name only. Otherwise both name and schema are given
			// to the lookup.
			model = schemaName == null ? OracleReaderBase.FindByName(cursor.Models, name, ref start) : OracleReaderBase.FindByNameInSchema(cursor.Models, name, schemaName, ref start);
			if (model != null)
			{
				cursor.Position = start;
				return true;
			}
			return false;
		}

		/// <summary> MetadataFetcher </summary>
		protected Devart.SytaTor.IDbObjectReference CreateDataTypeReference(IDataReader row, string col)
		{
			var dataTypeName = row.GetString(row.GetOrdinal(col));

			// When the helper invokes the lambda, it yields a built-in data-type reference named
			// by the row's raw type text.
			var result = Context.TypeHelper.CreateTypeReference(
				new List<Tuple<DataTypeModelProperty, string>> {
						Tuple.Create(DataTypeModelProperty.Name, dataTypeName)
					},
				Context.ServerInfo,
				(name, pos, type, desc) =>
					new DbObjectReference { Name = dataTypeName, ReferenceType = DbObjectReferenceType.BuiltInDataType, ObjectType = type });

			var dataType = (OracleDataTypeModel)result.Object;
			// Sizes are set only for a non-null object. The cast throws if the object is some
			// other model type.
			if (dataType != null)
			{
				// Each column must exist in the row or GetOrdinal throws. A DBNull value leaves
				// the property as it was.
				var value = row.GetValue(row.GetOrdinal("DATA_SCALE"));
				if (!Convert.IsDBNull(value))
				{
					dataType.Scale = Convert.ToInt32(value);
				}
				value = row.GetValue(row.GetOrdinal("DATA_PRECISION"));
				if (!Convert.IsDBNull(value))
				{
					dataType.Precision = Convert.ToInt32(value);
				}
				// With a version number of 90000 or more, string types take CHAR_LENGTH
				// (characters). Lower version numbers and non-string types use DATA_LENGTH
				// (bytes).
				if (Context.ServerInfo.ServerVersionNumber >= 9 * 10000 && dataType.IsString)
				{
					value = row.GetValue(row.GetOrdinal("CHAR_LENGTH"));
					if (!Convert.IsDBNull(value))
					{
						dataType.Length = row.GetInt32(row.GetOrdinal("CHAR_LENGTH"));
					}
				}
				else
				{
					value = row.GetValue(row.GetOrdinal("DATA_LENGTH"));
					if (!Convert.IsDBNull(value))
					{
						dataType.Length = row.GetInt32(row.GetOrdinal("DATA_LENGTH"));
					}
				}
			}

			return result;
		}
	}
}
