/*
 * Supplies the Oracle values that compare UI code reads from CompareUIConsts, with one class for
 * data compare and one for schema compare. Both return the same command group, context prefix and
 * Oracle provider id. Each is a singleton: a private constructor and a static readonly instance
 * created when the class is initialized, reached through Instance.
 */
using System;
using Devart.SytaTor.Compare;
using Devart.SytaTor.Oracle;

namespace Devart.SytaTor.Compare.Oracle
{
	public sealed class OracleDataCompareUIConsts : CompareUIConsts
	{
		private OracleDataCompareUIConsts()
		{
		}

		private static readonly OracleDataCompareUIConsts _instance = new OracleDataCompareUIConsts();

		public static OracleDataCompareUIConsts Instance
		{
			get { return _instance; }
		}

		public override string CommandGroup
		{
			get { return "OracleDatabaseCompare"; }
		}

		public override string ContextPrefix
		{
			get { return "Oracle"; }
		}

		public override Guid ProviderId
		{
			get { return Constants.OracleProviderId; }
		}
	}

	public sealed class OracleSchemaCompareUIConsts : CompareUIConsts
	{
		private OracleSchemaCompareUIConsts()
		{
		}

		private static readonly OracleSchemaCompareUIConsts _instance = new OracleSchemaCompareUIConsts();

		public static OracleSchemaCompareUIConsts Instance
		{
			get { return _instance; }
		}

		/// <summary>
		/// The schema constants use the same "OracleDatabaseCompare" group as the data constants,
		/// so both compare kinds share one command group.
		/// </summary>
		public override string CommandGroup
		{
			get { return "OracleDatabaseCompare"; }
		}

		public override string ContextPrefix
		{
			get { return "Oracle"; }
		}

		public override Guid ProviderId
		{
			get { return Constants.OracleProviderId; }
		}
	}
}
