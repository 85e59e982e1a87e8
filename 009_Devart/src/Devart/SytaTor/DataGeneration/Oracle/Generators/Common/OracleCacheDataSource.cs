/*
 * Marks five Oracle provider structures (OracleTimeStamp, OracleIntervalDS, OracleIntervalYM,
 * OracleNumber and OracleDate) as provider-specific types for the cache data source.
 */
using System;
using Devart.SytaTor.DataGeneration.GeneralGenerator;
using Devart.SytaTor.DataGeneration.Oracle.Options;

namespace Devart.SytaTor.DataGeneration.Oracle.Generators.Common {
	public class OracleCacheDataSource : CacheDataSource {
		public OracleCacheDataSource() { }
		/// <summary>
		/// The check uses exact type equality, so a type derived from one of these five is not
		/// matched.
		/// </summary>
		protected override bool IsProviderSpecificType(Type type) {
			return typeof(Devart.Data.Oracle.OracleTimeStamp) == type ||
				typeof(Devart.Data.Oracle.OracleIntervalDS) == type ||
				typeof(Devart.Data.Oracle.OracleIntervalYM) == type ||
				typeof(Devart.Data.Oracle.OracleNumber) == type ||
				typeof(Devart.Data.Oracle.OracleDate) == type;
		}
	}
}
