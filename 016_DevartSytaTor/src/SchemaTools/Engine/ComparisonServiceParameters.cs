/*
 * Carries what a script of objects is written from: the constructor fixes the objects, target
 * database and options, while SourceSecurity stays null until something sets it.
 */
using System.Collections.Generic;
using Devart.SytaTor.DbObjects;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// What a script of objects is written from, as given.
	/// </summary>
	public class ComparisonServiceParameters : IComparisonServiceParameters
	{
		/// <summary>
		/// Stores each argument as passed, null included, with no check.
		/// </summary>
		public ComparisonServiceParameters(IList<IDbObject> objects, DbDatabase targetDatabase, ISchemaComparisonOptions options)
		{
			Objects = objects;
			TargetDatabase = targetDatabase;
			Options = options;
		}

		public IList<IDbObject> Objects { get; }

		public DbDatabase TargetDatabase { get; }

		public ISchemaComparisonOptions Options { get; }

		public IList<DbPrincipal> SourceSecurity { get; set; }
	}
}
