/*
 * Holds schema mapping state: a map from key to mapped objects, sorted source and target schema
 * dictionaries, and a default schema per side. Clone gives the copy its own collections.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// The schema mapping's data; Clone copies the map's pairs.
	/// </summary>
	public class SchemaMappingData : ISchemaMappingData, ICloneable
	{
		/// <summary>
		/// Keys compare with the invariant culture, which is case-sensitive.
		/// </summary>
		public IDictionary<string, IList<SchemaMappingObject>> SchemasMap { get; } = new Dictionary<string, IList<SchemaMappingObject>>(StringComparer.InvariantCulture);

		public IDictionary<string, string> SourceSchemas { get; } = new SortedDictionary<string, string>(StringComparer.InvariantCulture);

		public IDictionary<string, string> TargetSchemas { get; } = new SortedDictionary<string, string>(StringComparer.InvariantCulture);

		public string SourceDefaultSchema { get; set; }

		public string TargetDefaultSchema { get; set; }

		public object Clone()
		{
			var clone = new SchemaMappingData { SourceDefaultSchema = SourceDefaultSchema, TargetDefaultSchema = TargetDefaultSchema };
			foreach (KeyValuePair<string, IList<SchemaMappingObject>> pair in SchemasMap)
			{
				// Each list is rebuilt from its objects' own Clone, so editing the copy's lists
				// leaves this one's lists untouched.
				clone.SchemasMap.Add(pair.Key, pair.Value.Select(o => o.Clone()).ToList());
			}
			foreach (KeyValuePair<string, string> pair in SourceSchemas)
			{
				// Pairs are re-added into the clone's own sorted dictionaries, which keep them
				// ordered by key.
				clone.SourceSchemas.Add(pair);
			}
			foreach (KeyValuePair<string, string> pair in TargetSchemas)
			{
				clone.TargetSchemas.Add(pair);
			}
			return clone;
		}
	}
}
