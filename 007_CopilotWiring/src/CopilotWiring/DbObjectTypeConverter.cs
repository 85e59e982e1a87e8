/*
 * Converts object-type names to DbObjectType values through a static case-insensitive table. The
 * same table's keys also serve as the allowed values of the chat tools' object-type parameter.
 */
using Devart.SytaTor;
using Devart.SytaTor.Copilot.Metadata;
using Devart.SytaTor.DeclarationRepository;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace CopilotWiring
{
	internal sealed class DbObjectTypeConverter : IDbObjectTypeConverter
	{
		/// <summary>
		/// Each key is the value's own ToString name, and the comparer ignores case with
		/// invariant-culture rules. So "table" and "TABLE" both map to Table.
		/// </summary>
		public static readonly IDictionary<string, DbObjectType> TypeNameMap = new Dictionary<string, DbObjectType>(StringComparer.InvariantCultureIgnoreCase)
		{
			[DbObjectType.Database.ToString()] = DbObjectType.Database,
			[DbObjectType.Table.ToString()] = DbObjectType.Table,
			[DbObjectType.View.ToString()] = DbObjectType.View,
			[DbObjectType.MaterializedView.ToString()] = DbObjectType.MaterializedView,
			[DbObjectType.Procedure.ToString()] = DbObjectType.Procedure,
			[DbObjectType.Function.ToString()] = DbObjectType.Function,
			[DbObjectType.Package.ToString()] = DbObjectType.Package,
			[DbObjectType.Trigger.ToString()] = DbObjectType.Trigger,
			[DbObjectType.Synonym.ToString()] = DbObjectType.Synonym,
			[DbObjectType.Sequence.ToString()] = DbObjectType.Sequence
		};

		/// <summary>
		/// Unlisted names yield DbObjectType.Unknown rather than throwing, for example "Index"
		/// gives Unknown while "view" gives View. A null name throws from the dictionary lookup.
		/// </summary>
		public DbObjectType FromString(string name) => TypeNameMap.TryGetValue(name, out var type) ? type : DbObjectType.Unknown;
	}
}
