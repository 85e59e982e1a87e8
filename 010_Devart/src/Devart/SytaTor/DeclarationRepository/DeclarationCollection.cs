/*
 * Keeps a declaration's members in insertion order and looks them up by kind.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Devart.Shell.Common;

namespace Devart.SytaTor.DeclarationRepository
{
	/// <summary>
	/// The members of a declaration; a member added without a parent gets the owner.
	/// </summary>
	public class DeclarationCollection : Collection<IDeclaration>, IDeclarationCollection
	{
		private readonly IDeclaration owner;

		public DeclarationCollection(IDeclaration owner)
		{
			this.owner = owner;
		}

		protected override void InsertItem(int index, IDeclaration item)
		{
			// A member that already has a parent keeps it, so one declaration can sit in a second
			// collection without moving.
			if (item.Parent == null)
			{
				item.Parent = owner;
			}
			base.InsertItem(index, item);
		}

		public IList<IDeclaration> GetMembersOfType(BitSet type)
		{
			return this.Where(m => m.Type == type).ToList();
		}

		public IList<IDeclaration> GetMembersByMask(BitSet mask)
		{
			// Unlike the exact match of GetMembersOfType, any shared bit counts here: a Procedure
			// member matches a Routine mask.
			return this.Where(m => (m.Type & mask) != 0).ToList();
		}
	}
}
