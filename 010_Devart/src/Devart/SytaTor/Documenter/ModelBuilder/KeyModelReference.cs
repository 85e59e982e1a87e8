using System.Collections.Generic;
using System.Linq;

namespace Devart.SytaTor.Documenter.ModelBuilder
{
	/// <summary>
	/// A key a column or an index takes part in: its kind (Primary, UniqueKey, ForeignKey, …), a
	/// description, and the section of the table it is listed in.
	/// </summary>
	public class KeyModelInfo
	{
		public string ObjectType { get; set; }

		public string Description { get; set; }

		public string KeyMember { get; set; }

		/// <summary>
		/// How many keys of the kind the entry stands for.
		/// </summary>
		public int KeyCount { get; set; } = 1;
	}

	/// <summary>
	/// The keys of a column or an index (none, one or more), shown as their descriptions.
	/// </summary>
	public class KeyModelReference
	{
		public KeyModelReference(KeyModelInfo[] keys)
		{
			Keys = keys;
		}

		public IList<KeyModelInfo> Keys { get; }

		public override string ToString() => string.Join(", ", Keys.Select(k => k.Description));
	}
}
