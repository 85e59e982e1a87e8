/*
 * Keeps the current owner name for each object-type bit set and answers whether a given name is
 * that owner, ignoring case.
 */
using System;
using System.Collections.Generic;
using Devart.Shell.Common;

namespace Devart.SytaTor
{
	internal class DefaultNameMap : IDefaultNameMap
	{
		private readonly Dictionary<BitSet, string> owners = new Dictionary<BitSet, string>();

		public void SetCurrentOwner(BitSet type, string owner)
		{
			// Overwrites any owner set earlier for the same type.
			owners[type] = owner;
		}

		public bool IsDefaultOwner(BitSet type, string name)
		{
			string owner = GetCurrentOwner(type);
			// Returns false when no owner is recorded for the type; otherwise the comparison
			// ignores case, so "hr" and "HR" match.
			return owner != null && string.Equals(owner, name, StringComparison.OrdinalIgnoreCase);
		}

		public string GetCurrentOwner(BitSet type)
		{
			return owners.TryGetValue(type, out string owner) ? owner : null;
		}
	}
}
