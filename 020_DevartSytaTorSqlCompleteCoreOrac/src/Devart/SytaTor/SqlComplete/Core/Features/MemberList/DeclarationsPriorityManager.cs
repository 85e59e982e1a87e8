/*
 * Ranks declaration kinds for the completion list. GetPriority looks up the context's own table
 * and falls back to the general table built at construction. It returns 0 for a null or unlisted
 * kind, which is below every listed one.
 */
using System.Collections.Generic;
using Devart.Shell.Common;
using Devart.SytaTor.DeclarationRepository;

namespace Devart.SytaTor.SqlComplete.Core.Features.MemberList
{
	/// <summary>
	/// Ranks declaration kinds per context; a context without its own ranking uses the general
	/// one.
	/// </summary>
	public class DeclarationsPriorityManager : IDeclarationsPriorityManager
	{
		/// <summary>
		/// Per-context tables for derived managers to fill. A context with its own table never
		/// consults the general one, so kinds that table omits get 0.
		/// </summary>
		protected readonly Dictionary<CodeContexts, Dictionary<BitSet, int>> contextPriorities = new Dictionary<CodeContexts, Dictionary<BitSet, int>>();

		private readonly Dictionary<BitSet, int> generalPriorities;

		public DeclarationsPriorityManager()
		{
			generalPriorities = GetGeneralPriorities();
		}

		public int GetPriority(CodeContexts context, BitSet type)
		{
			Dictionary<BitSet, int> priorities;
			if (!contextPriorities.TryGetValue(context, out priorities))
			{
				priorities = generalPriorities;
			}
			int priority;
			if (type != null && priorities.TryGetValue(type, out priority))
			{
				return priority;
			}
			return 0;
		}

		/// <summary>
		/// Local names first, then columns, then schema objects, then schemas and built-ins.
		/// </summary>
		protected Dictionary<BitSet, int> GetGeneralPriorities()
		{
			// The list holds 31 kinds: NamedNotation gets 31, Column 21 and BuiltInProcedure 1.
			return GetPrioritiesFromList(new List<BitSet>
			{
				DeclarationType.NamedNotation,
				DeclarationType.Variable,
				DeclarationType.Constant,
				DeclarationType.Parameter,
				DeclarationType.CursorVariable,
				DeclarationType.CursorParameter,
				DeclarationType.CteTable,
				DeclarationType.Alias,
				DeclarationType.DmlAlias,
				DeclarationType.ColumnAlias,
				DeclarationType.Column,
				DeclarationType.Cursor,
				DeclarationType.Table,
				DeclarationType.View,
				DeclarationType.MaterializedView,
				DeclarationType.Synonym,
				DeclarationType.Function,
				DeclarationType.Procedure,
				DeclarationType.Package,
				DeclarationType.Sequence,
				DeclarationType.ObjectType,
				DeclarationType.CollectionType,
				DeclarationType.Trigger,
				DeclarationType.Index,
				DeclarationType.DatabaseLink,
				DeclarationType.Database,
				DeclarationType.User,
				DeclarationType.Role,
				DeclarationType.SystemDataType,
				DeclarationType.BuiltInFunction,
				DeclarationType.BuiltInProcedure
			});
		}

		/// <summary>
		/// The first kind of the list gets the highest priority, the last 1.
		/// </summary>
		protected Dictionary<BitSet, int> GetPrioritiesFromList(List<BitSet> types)
		{
			// Each kind gets Count minus its index. A repeated kind keeps its first, higher value,
			// and its later slot leaves a gap: [A, B, A] gives A 3 and B 2.
			Dictionary<BitSet, int> priorities = new Dictionary<BitSet, int>();
			for (int i = 0; i < types.Count; i++)
			{
				if (!priorities.ContainsKey(types[i]))
				{
					priorities.Add(types[i], types.Count - i);
				}
			}
			return priorities;
		}
	}
}
