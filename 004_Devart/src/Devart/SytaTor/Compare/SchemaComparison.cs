using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Devart.Shell;
using Devart.SytaTor.Compare.MetadataProviders;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// Compares the objects of the mapped schemas by type and name (of the types SupportedObjectTypes
	/// names), then the DDL of those on both sides (NormalizeDdl makes the texts of two schemas
	/// comparable).
	/// </summary>
	public class SchemaComparison : DatabaseComparison, ISchemaComparison
	{
		public SchemaComparison(IIocContainer container) : base(container)
		{
		}

		public virtual string[] SupportedObjectTypes => new string[0];

		protected override void CompareSchemas(string sourceSchema, string targetSchema, ComparisonResult result)
		{
			IList<ComparedObject> sources = ReadObjects(SourceProvider, sourceSchema);
			IList<ComparedObject> targets = ReadObjects(TargetProvider, targetSchema);
			var targetsByKey = targets.ToDictionary(Key);
			foreach (ComparedObject source in sources)
			{
				if (targetsByKey.TryGetValue(Key(source), out ComparedObject target))
				{
					targetsByKey.Remove(Key(source));
					bool equal = NormalizeDdl(source.Ddl, source.Owner) == NormalizeDdl(target.Ddl, target.Owner);
					result.ComparisonObjects.Add(new SchemaComparisonObject(source, target, equal ? ComparisonState.Equal : ComparisonState.Different));
				}
				else
				{
					result.ComparisonObjects.Add(new SchemaComparisonObject(source, null, ComparisonState.OnlyInSource));
				}
			}
			foreach (ComparedObject target in targets.Where(t => targetsByKey.ContainsKey(Key(t))))
			{
				result.ComparisonObjects.Add(new SchemaComparisonObject(null, target, ComparisonState.OnlyInTarget));
			}
		}

		/// <summary>
		/// The DDL as it is compared: its lines without trailing blanks, in one line-ending style,
		/// without its schema's name (two mapped schemas compare by what they define); with
		/// IgnoreWhiteSpace each run of white space one blank, with IgnoreCase in upper case.
		/// </summary>
		protected virtual string NormalizeDdl(string ddl, string schema)
		{
			if (ddl == null)
			{
				return string.Empty;
			}
			string text = string.Join("\n", ddl.Replace("\r\n", "\n").Split('\n').Select(l => l.TrimEnd())).Trim();
			if (!string.IsNullOrEmpty(schema))
			{
				text = Regex.Replace(text, "(\"" + Regex.Escape(schema) + "\"|\\b" + Regex.Escape(schema) + ")\\.", string.Empty, RegexOptions.IgnoreCase);
			}
			if (IsSet("IgnoreWhiteSpace"))
			{
				text = Regex.Replace(text, @"\s+", " ");
			}
			return IsSet("IgnoreCase") ? text.ToUpperInvariant() : text;
		}

		private bool IsSet(string option) => Options != null && Options.IsOptionSupported(option) && Options.GetValue<bool>(option);

		private IList<ComparedObject> ReadObjects(IMetadataProvider provider, string schema)
		{
			if (provider is DatabaseMetadataProvider database)
			{
				database.Options = Options;
			}
			return provider.GetObjects(schema).Where(o => SupportedObjectTypes.Contains(o.ObjectType)).ToList();
		}

		private static string Key(ComparedObject o) => o.ObjectType + "|" + o.Name;
	}
}
