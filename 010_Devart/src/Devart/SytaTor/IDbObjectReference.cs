using System.Collections.Generic;

namespace Devart.SytaTor
{
	/// <summary>
	/// A model's reference to another object: the object's name, type and parent as read, and the
	/// model bound to it once found (Object).
	/// </summary>
	public interface IDbObjectReference
	{
		string Name { get; set; }
		DbObjectType ObjectType { get; set; }
		DbObjectReferenceType ReferenceType { get; set; }
		IDbObjectReference Parent { get; set; }
		IDbObjectModel Object { get; set; }

		/// <summary>
		/// The names from the outermost parent down to this reference's own.
		/// </summary>
		IList<string> GetFullName();
	}
}
