using System;
using Devart.SytaTor.DataGeneration;
using Devart.SytaTor.DataGeneration.Options;

namespace Devart.SytaTor.DataGeneration.Oracle.Options
{
	/// <summary>
	/// Provides options for taking the values of Oracle columns from a column of a table (or a
	/// query's rows).
	/// </summary>
	[Serializable]
	public class OracleDatabaseTableValuesGeneratorOptions : DatabaseTableValuesGeneratorOptions
	{
		public OracleDatabaseTableValuesGeneratorOptions()
		{
		}

		public OracleDatabaseTableValuesGeneratorOptions(DgColumn column, DgSettings settings)
			: base(column, settings)
		{
		}
	}
}
