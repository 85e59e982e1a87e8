using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using Devart.Shell;
using Devart.SytaTor.DataGeneration.Generators;
using Devart.SytaTor.DataGeneration.Interfaces;

namespace Devart.SytaTor.DataGeneration
{
	/// <summary>
	/// The generators of a provider and the choice of one for a column. The generators are the
	/// classes of the registrator's assembly that derive DataGenerator&lt;T&gt; and carry a Guid of
	/// their own, less those marked DgRegisterIgnore. A generator serves the column types its
	/// DgGeneratedType attributes name; one that names none serves by its values' type (text for
	/// string and text columns, dates for date columns, bytes for binary ones, numbers for numeric
	/// ones).
	/// </summary>
	public class DgRegistrator
	{
		private readonly IIocContainer container;
		private readonly List<GeneratorInfo> generators;
		private IDgColumnTypeHelper columnTypeHelper;

		public DgRegistrator(IIocContainer container)
		{
			this.container = container;
			generators = GetType().Assembly.GetTypes()
				.Where(t => !t.IsAbstract && GetValueType(t) != null && t.GetCustomAttribute<GuidAttribute>(false) != null &&
					t.GetCustomAttribute<DgRegisterIgnoreAttribute>(true) == null)
				.Select(t => new GeneratorInfo(t))
				.ToList();
		}

		/// <summary>
		/// All the registered generators.
		/// </summary>
		public IEnumerable<GeneratorInfo> Generators => generators;

		/// <summary>
		/// The generator a column gets: the one of the given name among those that serve it, or
		/// else the one whose match pattern fits the table and column with the highest priority (a
		/// base generator first among equals); a base generator when no pattern fits.
		/// </summary>
		public virtual GeneratorInfo GetGeneratorInfo(DgColumn column, string name = null)
		{
			List<GeneratorInfo> candidates = GetGenerators(column).ToList();
			if (name != null)
			{
				return candidates.FirstOrDefault(g => g.Name == name);
			}
			GeneratorInfo best = null;
			int bestPriority = int.MinValue;
			foreach (GeneratorInfo generator in candidates)
			{
				foreach (DgMatchPatternAttribute pattern in generator.MatchPatterns.Where(p => Matches(p, column)))
				{
					if (pattern.Priority > bestPriority || (pattern.Priority == bestPriority && generator.IsBaseGenerator && !best.IsBaseGenerator))
					{
						best = generator;
						bestPriority = pattern.Priority;
					}
				}
			}
			return best ?? candidates.FirstOrDefault(g => g.IsBaseGenerator) ?? candidates.FirstOrDefault();
		}

		public GeneratorInfo GetGeneratorInfo(Guid guid)
		{
			return generators.FirstOrDefault(g => g.Guid == guid);
		}

		/// <summary>
		/// The generators that serve the column's type (and, for a column with a length, whose
		/// patterns allow it).
		/// </summary>
		public IEnumerable<GeneratorInfo> GetGenerators(DgColumn column)
		{
			return generators.Where(g => Serves(g, column.DataType) &&
				(g.MatchPatterns.Length == 0 || g.MatchPatterns.Any(p => FitsLength(p, column.DataType))));
		}

		private bool Serves(GeneratorInfo generator, DgColumnType columnType)
		{
			if (generator.GeneratedTypes.Length > 0)
			{
				return generator.GeneratedTypes.Contains(columnType.Name);
			}
			IDgColumnTypeHelper helper = GetColumnTypeHelper();
			if (helper == null)
			{
				return false;
			}
			Type valueType = GetValueType(generator.Type);
			if (valueType == typeof(string))
			{
				return helper.IsString(columnType) || helper.IsText(columnType);
			}
			if (valueType == typeof(DateTime))
			{
				return helper.IsDateTime(columnType);
			}
			if (valueType == typeof(byte[]))
			{
				return helper.IsBinary(columnType) || helper.IsBlob(columnType);
			}
			if (valueType.IsPrimitive || valueType == typeof(decimal))
			{
				return helper.IsNumeric(columnType);
			}
			return false;
		}

		private IDgColumnTypeHelper GetColumnTypeHelper()
		{
			if (columnTypeHelper == null && container != null && container.IsRegistered<IDgColumnTypeHelper>())
			{
				columnTypeHelper = container.Resolve<IDgColumnTypeHelper>();
			}
			return columnTypeHelper;
		}

		private static bool Matches(DgMatchPatternAttribute pattern, DgColumn column)
		{
			return FitsLength(pattern, column.DataType) &&
				IsMatch(column.Table?.Name ?? string.Empty, pattern.Table) && IsMatch(column.Name, pattern.Column);
		}

		/// <summary>
		/// A column without a length (0: numbers, dates, large objects) fits any pattern.
		/// </summary>
		private static bool FitsLength(DgMatchPatternAttribute pattern, DgColumnType columnType)
		{
			return columnType.Length <= 0 || pattern.MinLen <= columnType.Length;
		}

		private static bool IsMatch(string name, string pattern)
		{
			return Regex.IsMatch(name, "^(?:" + (pattern ?? ".*") + ")$", RegexOptions.IgnoreCase);
		}

		/// <summary>
		/// The T of the DataGenerator&lt;T&gt; the type derives; null for other types.
		/// </summary>
		private static Type GetValueType(Type type)
		{
			for (Type t = type; t != null; t = t.BaseType)
			{
				if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(DataGenerator<>))
				{
					return t.GetGenericArguments()[0];
				}
			}
			return null;
		}
	}
}
