using System;
using System.Collections.Generic;
using Devart.Shell;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// A comparison of two databases (or snapshots) schema by schema: Compare compares each
	/// included pair of the schema mapping (CompareSchemas) and keeps what it found in Result.
	/// </summary>
	public abstract class DatabaseComparison : IStorageComparison, ISchemaMappingProvider
	{
		protected DatabaseComparison(IIocContainer container)
		{
			Container = container;
		}

		public IIocContainer Container { get; }

		public IMetadataProvider SourceProvider { get; set; }

		public IMetadataProvider TargetProvider { get; set; }

		public IOptionGroup Options { get; set; }

		public ComparisonResult Result { get; protected set; }

		public virtual ISchemaMapping SchemaMapping { get; set; }

		public virtual void Compare()
		{
			if (SourceProvider == null || TargetProvider == null)
			{
				throw new InvalidOperationException(CompareSR.Comparison_NoSourceOrTarget);
			}
			var result = new ComparisonResult();
			foreach (SchemaMappingObject pair in GetIncludedPairs())
			{
				CompareSchemas(pair.SourceSchema, pair.TargetSchema, result);
			}
			Result = result;
		}

		/// <summary>
		/// The included pairs of the mapping, each once.
		/// </summary>
		public IList<SchemaMappingObject> GetIncludedPairs()
		{
			var pairs = new List<SchemaMappingObject>();
			if (SchemaMapping == null)
			{
				return pairs;
			}
			foreach (SchemaMappingObject pair in SchemaMapping.Items)
			{
				if (pair.Included && !string.IsNullOrEmpty(pair.SourceSchema) && !string.IsNullOrEmpty(pair.TargetSchema))
				{
					pairs.Add(pair);
				}
			}
			return pairs;
		}

		/// <summary>
		/// Adds to result what the source schema's objects are to the target schema's.
		/// </summary>
		protected abstract void CompareSchemas(string sourceSchema, string targetSchema, ComparisonResult result);

		public virtual void Dispose()
		{
			SchemaMapping?.AbortDescribe();
		}
	}
}
