using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Devart.Shell;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// The schema mapping of a database comparison (DatabaseComparison): the schemas of its two
	/// providers, and the map of source schemas to target schemas. A source schema is paired with
	/// the target schema of its name (included when IncludeSchemasByDefault says so), the default
	/// schemas with each other (always included).
	/// </summary>
	public class SchemaMapping<T> : ISchemaMapping where T : IComparisonObject
	{
		private SchemaDescribeOperation operation;

		public SchemaMapping(IIocContainer container)
		{
			Container = container;
		}

		public IIocContainer Container { get; }

		public DatabaseComparison DatabaseComparison { get; set; }

		public ISchemaMappingData MappingData { get; set; } = new SchemaMappingData();

		public bool IncludeSchemasByDefault { get; set; } = true;

		public IList<SchemaMappingObject> Items => MappingData.SchemasMap.Values.SelectMany(l => l).ToList();

		public int IncludedSchemaCount => Items.Count(o => o.Included);

		public bool DescribeInProgress => operation != null;

		public event EventHandler DescribeSucceeded;

		public event ErrorEventHandler DescribeFailed;

		public void DescribeSchemas(bool async)
		{
			DescribeSchemas(async, false);
		}

		/// <summary>
		/// Reads the schemas of both providers into MappingData (the providers keep nothing they
		/// read, so each describe is a refresh); a describe running is aborted first.
		/// </summary>
		public void DescribeSchemas(bool async, bool refresh)
		{
			AbortDescribe();
			operation = new SchemaDescribeOperation(ReadSchemas, OnDescribed);
			operation.Start(!async);
		}

		public void AbortDescribe()
		{
			operation?.Cancel();
			operation = null;
		}

		/// <summary>
		/// Pairs the described schemas: a pair already in the map is kept while both its schemas
		/// exist; the default source schema goes to the default target schema (over its pair,
		/// unless keepMapped); another source schema goes to the target schema of its name, if any.
		/// </summary>
		public void MapSchemas(bool keepMapped)
		{
			IDictionary<string, IList<SchemaMappingObject>> map = MappingData.SchemasMap;
			foreach (string source in map.Keys.ToList())
			{
				if (!MappingData.SourceSchemas.ContainsKey(source))
				{
					map.Remove(source);
					continue;
				}
				IList<SchemaMappingObject> pairs = map[source];
				for (int i = pairs.Count - 1; i >= 0; i--)
				{
					if (pairs[i].TargetSchema != null && !MappingData.TargetSchemas.ContainsKey(pairs[i].TargetSchema))
					{
						pairs.RemoveAt(i);
					}
				}
				if (pairs.Count == 0)
				{
					map.Remove(source);
				}
			}
			string sourceDefault = MappingData.SourceDefaultSchema;
			string targetDefault = MappingData.TargetDefaultSchema;
			bool defaults = !string.IsNullOrEmpty(sourceDefault) && !string.IsNullOrEmpty(targetDefault)
				&& MappingData.SourceSchemas.ContainsKey(sourceDefault) && MappingData.TargetSchemas.ContainsKey(targetDefault);
			foreach (string source in MappingData.SourceSchemas.Keys)
			{
				bool isDefault = defaults && source == sourceDefault;
				if (map.ContainsKey(source) && (keepMapped || !isDefault))
				{
					continue;
				}
				if (isDefault)
				{
					map[source] = new List<SchemaMappingObject> { new SchemaMappingObject(source, targetDefault) };
				}
				else if (MappingData.TargetSchemas.ContainsKey(source))
				{
					map[source] = new List<SchemaMappingObject> { new SchemaMappingObject(source, source) { Included = IncludeSchemasByDefault && !defaults } };
				}
			}
		}

		public void RestoreDefaults()
		{
			MappingData.SchemasMap.Clear();
			MapSchemas(false);
		}

		private IList<string>[] ReadSchemas()
		{
			return new[] { DatabaseComparison.SourceProvider.GetSchemas(), DatabaseComparison.TargetProvider.GetSchemas() };
		}

		/// <summary>
		/// Takes the schemas the describe read (on the thread that raises the events, so a describe
		/// still running changes nothing) and tells how it ended; an aborted one tells nothing.
		/// </summary>
		private void OnDescribed(SchemaDescribeOperation described, Exception error)
		{
			if (operation == described)
			{
				operation = null;
			}
			if (described.CancelRequested)
			{
				return;
			}
			if (error == null)
			{
				MappingData.SourceSchemas.Clear();
				MappingData.TargetSchemas.Clear();
				foreach (string schema in described.Schemas[0])
				{
					MappingData.SourceSchemas[schema] = schema;
				}
				foreach (string schema in described.Schemas[1])
				{
					MappingData.TargetSchemas[schema] = schema;
				}
				DescribeSucceeded?.Invoke(described, EventArgs.Empty);
			}
			else
			{
				DescribeFailed?.Invoke(described, new ErrorEventArgs(error));
			}
		}
	}
}
