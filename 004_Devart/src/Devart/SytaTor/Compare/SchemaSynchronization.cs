using System.Collections.Generic;
using System.Linq;
using System.Text;
using Devart.Shell;
using Devart.SytaTor.DbObjects;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// The DDL script that makes the changed side's schemas like the other's: the objects only on
	/// the changed side dropped first (when the options drop them), then the others created or
	/// altered, tables before the objects built on them. The provider's subclass writes each
	/// object's statements.
	/// </summary>
	public abstract class SchemaSynchronization : DatabaseSynchronization<SchemaComparisonObject>
	{
		/// <summary>
		/// The order objects are created in; types not listed come last, drops go the other way.
		/// </summary>
		private static readonly string[] TypeOrder = { "Sequence", "ObjectType", "Table", "MaterializedViewLog", "View", "Synonym", "Function", "Procedure", "Package", "Trigger" };

		protected SchemaSynchronization(IStorageComparison comparison, IIocContainer container)
			: base(comparison, container)
		{
		}

		protected override void WriteScript(StringBuilder script)
		{
			IList<SchemaComparisonObject> objects = GetIncludedObjects();
			var statements = new List<string>();
			foreach (SchemaComparisonObject obj in objects.Where(o => GetFrom(o) == null).OrderByDescending(o => GetRank(o.ObjectType)))
			{
				if (GetOption<bool>("DropObjectsOnlyInTarget"))
				{
					statements.AddRange(GetDropStatements(GetTo(obj)));
				}
			}
			foreach (SchemaComparisonObject obj in objects.Where(o => GetFrom(o) != null).OrderBy(o => GetRank(o.ObjectType)))
			{
				ComparedObject from = GetFrom(obj);
				ComparedObject to = GetTo(obj);
				statements.AddRange(to == null ? GetCreateStatements(from, GetDestinationSchema(from.Owner)) : GetAlterStatements(from, to));
			}
			if (!GetOption<bool>("ExcludeComments"))
			{
				script.AppendLine("-- " + string.Format(CompareSR.SynchronizationScriptHeader, DisplayName(SourceToTargetDirection ? SourceProvider : TargetProvider), DisplayName(DestinationProvider)));
			}
			if (statements.Count > 0)
			{
				script.AppendLine(DbObject.Join(statements));
			}
		}

		/// <summary>
		/// The statements that create the object in the schema.
		/// </summary>
		protected abstract IList<string> GetCreateStatements(ComparedObject obj, string schema);

		/// <summary>
		/// The statements that turn the object on the changed side (to) into the other (from).
		/// </summary>
		protected abstract IList<string> GetAlterStatements(ComparedObject from, ComparedObject to);

		protected abstract IList<string> GetDropStatements(ComparedObject obj);

		/// <summary>
		/// The side's object the changed side is made like.
		/// </summary>
		protected ComparedObject GetFrom(SchemaComparisonObject obj)
		{
			return SourceToTargetDirection ? obj.Source : obj.Target;
		}

		protected ComparedObject GetTo(SchemaComparisonObject obj)
		{
			return SourceToTargetDirection ? obj.Target : obj.Source;
		}

		/// <summary>
		/// The changed side's schema the mapping pairs with the schema of the other side.
		/// </summary>
		protected string GetDestinationSchema(string schema)
		{
			ISchemaMapping mapping = (Comparison as ISchemaMappingProvider)?.SchemaMapping;
			SchemaMappingObject pair = mapping?.Items.FirstOrDefault(p => p.Included && (SourceToTargetDirection ? p.SourceSchema : p.TargetSchema) == schema);
			if (pair == null)
			{
				return schema;
			}
			return SourceToTargetDirection ? pair.TargetSchema : pair.SourceSchema;
		}

		private static int GetRank(string objectType)
		{
			int rank = System.Array.FindIndex(TypeOrder, t => string.Equals(t, objectType, System.StringComparison.OrdinalIgnoreCase));
			return rank < 0 ? TypeOrder.Length : rank;
		}

		private static string DisplayName(IMetadataProvider provider)
		{
			return provider?.DisplayName ?? string.Empty;
		}
	}
}
