using System;
using System.Collections.Generic;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// The schemas of both sides (by name) and the map of each source schema to its target
	/// schemas; the default schemas are the pair mapped first.
	/// </summary>
	public interface ISchemaMappingData : ICloneable
	{
		IDictionary<string, IList<SchemaMappingObject>> SchemasMap { get; }

		IDictionary<string, string> SourceSchemas { get; }

		IDictionary<string, string> TargetSchemas { get; }

		string SourceDefaultSchema { get; set; }

		string TargetDefaultSchema { get; set; }
	}
}
