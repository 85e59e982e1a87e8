using System.Collections.ObjectModel;

namespace Devart.SytaTor.Security
{
	/// <summary>
	/// The privileges granted to a principal, of one kind (roles, system or object privileges).
	/// </summary>
	public class PrivilegeCollection : Collection<Privilege>
	{
		/// <summary>
		/// The index of the privilege of that name on no object; -1 when absent.
		/// </summary>
		public int IndexOf(string name)
		{
			return IndexOf(name, null);
		}

		public int IndexOf(string name, IDbObject dbObject)
		{
			for (int i = 0; i < Count; i++)
			{
				if (this[i].Matches(name, dbObject))
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// A copy whose privileges are copies too.
		/// </summary>
		public PrivilegeCollection Clone()
		{
			var clone = new PrivilegeCollection();
			foreach (Privilege privilege in this)
			{
				clone.Add(privilege.Clone());
			}
			return clone;
		}
	}
}
