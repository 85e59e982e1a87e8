/*
 * Keeps a two-way index of dependencies. Add records each pair in both directions, and the two
 * queries read one side each, returning an empty sequence for unknown objects.
 */
using System.Collections.Generic;
using System.Linq;

namespace Devart.SytaTor.Documenter
{
	/// <summary>
	/// Dependency Collection <see cref="IDocModel"/>
	/// </summary>
	public class DependencyCollection<T>
	{
		Dictionary<T, HashSet<T>> dependsOn;
		Dictionary<T, HashSet<T>> usedBy;

		public DependencyCollection()
		{
			dependsOn = new Dictionary<T, HashSet<T>>();
			usedBy = new Dictionary<T, HashSet<T>>();
		}

		/// <summary>
		/// Example: Add(table, view) puts table in DependsOn(view) and view in UsedBy(table).
		/// Repeating the pair changes nothing, because both sides are sets.
		/// </summary>
		public void Add(T sourceObject, T dependentObject)
		{
			HashSet<T> elements = null;
			if (dependsOn.ContainsKey(dependentObject))
				elements = dependsOn[dependentObject];
			else
			{
				elements = new HashSet<T>();
				dependsOn.Add(dependentObject, elements);
			}
			elements.Add(sourceObject);

			if (usedBy.ContainsKey(sourceObject))
				elements = usedBy[sourceObject];
			else
			{
				elements = new HashSet<T>();
				usedBy.Add(sourceObject, elements);
			}
			elements.Add(dependentObject);
		}

		public void Clear()
		{
			dependsOn.Clear();
			usedBy.Clear();
		}

		public IEnumerable<T> DependsOn(T obj)
		{
			// Returns the stored set itself, not a copy.
			return dependsOn.ContainsKey(obj) ? dependsOn[obj] : Enumerable.Empty<T>();
		}
		public IEnumerable<T> UsedBy(T obj)
		{
			return usedBy.ContainsKey(obj) ? usedBy[obj] : Enumerable.Empty<T>();
		}
	}
}
