using System;
using System.Data;
using Devart.SytaTor.Repository;

namespace Devart.SytaTor
{
	/// <summary>
	/// Lookups of read models in a collection from a cursor: the search starts at the position and
	/// goes round, and a hit leaves the position at the model found, so rows read in the
	/// collection's order find their models at once. The values of a row's columns.
	/// </summary>
	public static class ReaderExtensions
	{
		public static IDbObjectModel FindByName(IDescribeModelCollection models, string name, ref int position)
		{
			return Find(models, m => string.Equals(m.Name, name, StringComparison.Ordinal), ref position);
		}

		/// <summary>
		/// The model of the name whose owner (its parent: the schema of a package, the table of a
		/// constraint) has the owner's name.
		/// </summary>
		public static IDbObjectModel FindByOwnerAndName(IDescribeModelCollection models, string owner, string name, ref int position)
		{
			return FindModel(models, owner, name, ref position);
		}

		/// <summary>
		/// The model of the name whose parent (a table, a view, …) has the parent name.
		/// </summary>
		public static IDbObjectModel FindModel(IDescribeModelCollection models, string parentName, string name, ref int position)
		{
			return Find(models, m => string.Equals(m.Name, name, StringComparison.Ordinal) && string.Equals(m.Parent?.Name, parentName, StringComparison.Ordinal), ref position);
		}

		/// <summary>
		/// The column's value, or the default when the row has no such column or it is NULL.
		/// </summary>
		public static T GetValueOrDefault<T>(IDataReader reader, string column, T defaultValue)
		{
			int ordinal = -1;
			for (int i = 0; i < reader.FieldCount && ordinal < 0; i++)
			{
				if (string.Equals(reader.GetName(i), column, StringComparison.OrdinalIgnoreCase))
				{
					ordinal = i;
				}
			}
			if (ordinal < 0 || reader.IsDBNull(ordinal))
			{
				return defaultValue;
			}
			object value = reader.GetValue(ordinal);
			return value is T typed ? typed : (T)Convert.ChangeType(value, typeof(T), System.Globalization.CultureInfo.InvariantCulture);
		}

		public static T GetValue<T>(IDataReader reader, string column, T defaultValue) => GetValueOrDefault(reader, column, defaultValue);

		/// <summary>
		/// The name of the schema (database) the model stands in, by its parents.
		/// </summary>
		internal static string GetOwnerName(IDbObjectModel model)
		{
			for (IDbObjectReference parent = model.Parent; parent != null; parent = parent.Parent)
			{
				if (parent.ObjectType == DbObjectType.Database)
				{
					return parent.Name;
				}
			}
			return null;
		}

		internal static IDbObjectModel Find(IDescribeModelCollection models, Func<IDbObjectModel, bool> match, ref int position)
		{
			if (models == null || models.Count == 0)
			{
				return null;
			}
			int start = Math.Min(Math.Max(position, 0), models.Count - 1);
			for (int i = 0; i < models.Count; i++)
			{
				int index = (start + i) % models.Count;
				if (match(models[index]))
				{
					position = index;
					return models[index];
				}
			}
			return null;
		}
	}
}
