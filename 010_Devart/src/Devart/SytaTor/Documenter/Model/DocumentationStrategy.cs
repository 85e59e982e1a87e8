using System.Collections;
using System.Collections.Generic;
using Devart.SytaTor.Documenter.SectionToInclude;

namespace Devart.SytaTor.Documenter.Model
{
	/// <summary>
	/// What a documentation includes: the objects and sections by their uid (UidHelper), each
	/// included or left out.
	/// </summary>
	public class DocumentationStrategy : IEnumerable<KeyValuePair<string, bool>>, IIncludedSection
	{
		private readonly Dictionary<string, bool> entries = new Dictionary<string, bool>();

		public void Add(string uid, bool included)
		{
			entries[uid] = included;
		}

		public void Remove(string uid)
		{
			entries.Remove(uid);
		}

		/// <summary>
		/// Whether the uid is included; null when the strategy doesn't say.
		/// </summary>
		public bool? IsIncluded(string uid) => entries.TryGetValue(uid, out bool included) ? included : (bool?)null;

		public IEnumerator<KeyValuePair<string, bool>> GetEnumerator() => entries.GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}
}
