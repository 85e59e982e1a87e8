using System;
using System.Collections.Generic;
using System.IO;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// Which source schema a comparison compares with which target schema. DescribeSchemas reads
	/// both sides' schemas (on a worker thread unless it waits) and raises DescribeSucceeded or
	/// DescribeFailed, the describing operation as sender; MapSchemas then pairs them.
	/// </summary>
	public interface ISchemaMapping
	{
		ISchemaMappingData MappingData { get; set; }

		/// <summary>
		/// Every pair of the map, included or not.
		/// </summary>
		IList<SchemaMappingObject> Items { get; }

		int IncludedSchemaCount { get; }

		bool IncludeSchemasByDefault { get; set; }

		bool DescribeInProgress { get; }

		event EventHandler DescribeSucceeded;

		event ErrorEventHandler DescribeFailed;

		void DescribeSchemas(bool async);

		void DescribeSchemas(bool async, bool refresh);

		void AbortDescribe();

		void MapSchemas(bool keepMapped);

		/// <summary>
		/// Drops the pairs made or changed, and pairs the described schemas anew.
		/// </summary>
		void RestoreDefaults();
	}
}
