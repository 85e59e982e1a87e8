using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Devart.Shell;
using Devart.SytaTor.Compare.Data;
using Devart.SytaTor.Compare.MetadataProviders;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// Compares the rows of the tables (and views, of the types ComparedObjectTypes names) that the
	/// mapped schemas both have by name. DescribeObjects pairs them (Result then holds them, with no
	/// rows); Compare compares the rows of the pairs included (pairing first when none are): they
	/// are matched by the source's primary key when the target has its columns, else by all the
	/// columns compared (those of both sides); a key's row on one side only is OnlyInSource or
	/// OnlyInTarget, one whose other values differ Different. Values are compared as the options
	/// say (IsEmptyStringEqualsNull, IgnoreWhiteSpace, IgnoreCase). Both sides are databases
	/// (DatabaseMetadataProvider).
	/// </summary>
	public class DataComparison : DatabaseComparison
	{
		public DataComparison(IIocContainer container) : base(container)
		{
		}

		public virtual string[] ComparedObjectTypes => new[] { "Table", "View" };

		public void DescribeObjects()
		{
			var result = new ComparisonResult();
			foreach (SchemaMappingObject pair in GetIncludedPairs())
			{
				CompareSchemas(pair.SourceSchema, pair.TargetSchema, result);
			}
			Result = result;
		}

		public override void Compare()
		{
			if (Result == null)
			{
				DescribeObjects();
			}
			var sourceProvider = (DatabaseMetadataProvider)SourceProvider;
			var targetProvider = (DatabaseMetadataProvider)TargetProvider;
			foreach (DataComparisonObject item in Result.ComparisonObjects.OfType<DataComparisonObject>().Where(o => o.Include))
			{
				item.Rows = CompareRows(item.Columns, item.KeyColumns,
					sourceProvider.ReadRows(item.Source.Owner, item.Source.Name, item.Columns), targetProvider.ReadRows(item.Target.Owner, item.Target.Name, item.Columns));
			}
		}

		/// <summary>
		/// Adds to result the pairs of the schemas' tables and views of one name.
		/// </summary>
		protected override void CompareSchemas(string sourceSchema, string targetSchema, ComparisonResult result)
		{
			IList<ComparedObject> targets = TargetProvider.GetObjects(targetSchema);
			foreach (ComparedObject source in SourceProvider.GetObjects(sourceSchema).Where(o => ComparedObjectTypes.Contains(o.ObjectType)))
			{
				ComparedObject target = targets.FirstOrDefault(t => t.Name == source.Name && ComparedObjectTypes.Contains(t.ObjectType));
				if (target == null)
				{
					continue;
				}
				List<string> columns = source.Columns.Select(c => c.Name).Where(n => target.Columns.Any(c => c.Name == n)).ToList();
				if (columns.Count == 0)
				{
					continue;
				}
				IList<string> keyColumns = source.KeyColumns.Count > 0 && source.KeyColumns.All(columns.Contains) ? source.KeyColumns : columns;
				result.ComparisonObjects.Add(new DataComparisonObject(source, target, columns, keyColumns));
			}
		}

		/// <summary>
		/// The rows of both sides matched by their key's values: the source's in their order, then
		/// the target's left over.
		/// </summary>
		protected virtual IList<RowDifference> CompareRows(IList<string> columns, IList<string> keyColumns, IList<object[]> sourceRows, IList<object[]> targetRows)
		{
			int[] key = keyColumns.Select(columns.IndexOf).ToArray();
			var targetsByKey = new Dictionary<string, object[]>();
			foreach (object[] row in targetRows)
			{
				targetsByKey[KeyOf(row, key)] = row;
			}
			var rows = new List<RowDifference>();
			foreach (object[] source in sourceRows)
			{
				string k = KeyOf(source, key);
				if (targetsByKey.TryGetValue(k, out object[] target))
				{
					targetsByKey.Remove(k);
					bool equal = Enumerable.Range(0, columns.Count).All(i => ValuesEqual(source[i], target[i]));
					rows.Add(new RowDifference(equal ? ComparisonState.Equal : ComparisonState.Different, source, target));
				}
				else
				{
					rows.Add(new RowDifference(ComparisonState.OnlyInSource, source, null));
				}
			}
			foreach (object[] target in targetRows.Where(r => targetsByKey.ContainsKey(KeyOf(r, key))))
			{
				rows.Add(new RowDifference(ComparisonState.OnlyInTarget, null, target));
			}
			return rows;
		}

		/// <summary>
		/// Two values are equal as the same value (numbers of either type by their value, byte
		/// arrays by their bytes, texts as the options say), NULL only to NULL (or to an empty text,
		/// with IsEmptyStringEqualsNull).
		/// </summary>
		protected virtual bool ValuesEqual(object source, object target)
		{
			if (SytaTorUtils.GetOptionValue(Options, "IsEmptyStringEqualsNull", false))
			{
				source = source as string == string.Empty ? null : source;
				target = target as string == string.Empty ? null : target;
			}
			if (source == null || target == null)
			{
				return source == null && target == null;
			}
			if (source is byte[] sourceBytes && target is byte[] targetBytes)
			{
				return sourceBytes.SequenceEqual(targetBytes);
			}
			if (IsNumber(source) && IsNumber(target))
			{
				return Convert.ToDecimal(source) == Convert.ToDecimal(target);
			}
			if (source is string sourceText && target is string targetText)
			{
				if (SytaTorUtils.GetOptionValue(Options, "IgnoreWhiteSpace", false))
				{
					sourceText = sourceText.Trim();
					targetText = targetText.Trim();
				}
				return string.Equals(sourceText, targetText, SytaTorUtils.GetOptionValue(Options, "IgnoreCase", false) ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal);
			}
			return Equals(source, target);
		}

		private static bool IsNumber(object value)
		{
			return value is decimal || value is double || value is float || value is long || value is int || value is short || value is byte;
		}

		private static string KeyOf(object[] row, int[] key)
		{
			return string.Join("\u0001", key.Select(i => row[i] == null ? "\u0000"
				: IsNumber(row[i]) ? Convert.ToDecimal(row[i]).ToString("G29", CultureInfo.InvariantCulture)
				: row[i] is byte[] bytes ? BitConverter.ToString(bytes) : Convert.ToString(row[i], CultureInfo.InvariantCulture)));
		}
	}
}
