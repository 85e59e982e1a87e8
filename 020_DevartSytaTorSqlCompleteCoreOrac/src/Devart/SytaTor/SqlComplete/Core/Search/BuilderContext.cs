using System.Collections.Generic;
using Devart.Shell.Common;

namespace Devart.SytaTor.SqlComplete.Core.Search
{
	/// <summary>
	/// What a search tree is built for: the typed name parts (InputName; empty when nothing is
	/// typed), whether everything under them is listed (IsListing, a completion) or the last part
	/// is the name looked for, the kinds of the results, the kinds of their containers, and the
	/// default owners.
	/// </summary>
	public class BuilderContext
	{
		public BuilderContext()
		{
			InputName = new List<NamePart>();
		}

		public List<NamePart> InputName { get; }

		public bool IsListing { get; set; }

		/// <summary>
		/// The kinds the tree's nodes may match: the result kinds, and their containers' once a
		/// part is typed.
		/// </summary>
		public BitSet AllowedResultTypes { get; set; }

		public BitSet ResultTypes { get; set; }

		public BitSet SourceTypes { get; set; }

		public IDefaultNameMap DefaultOwners { get; set; }
	}
}
