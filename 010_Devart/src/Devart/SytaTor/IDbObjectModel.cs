using System.Collections.Generic;

namespace Devart.SytaTor
{
	/// <summary>
	/// A database object as read or parsed: its name and type, the object it stands under
	/// (Parent), the objects under it (Members) and its references to others.
	/// </summary>
	public interface IDbObjectModel
	{
		string Name { get; }
		DbObjectType Type { get; }
		/// <summary>
		/// The model's identifier: its qualified name.
		/// </summary>
		string UID { get; }
		string RootUID { get; set; }
		string ParentUID { get; set; }
		/// <summary>
		/// Where the model was read from.
		/// </summary>
		ILocation Location { get; }
		IDbObjectReference Parent { get; set; }
		bool IsSystem { get; }
		ModelProperties Properties { get; }
		/// <summary>
		/// Where the model's long texts are kept (SetCachedString).
		/// </summary>
		ITextCache TextCache { get; set; }
		DbObjectModelCollection Members { get; }
		IEnumerable<IDbObjectReference> References { get; }

		/// <summary>
		/// The first reference of the type given, or null.
		/// </summary>
		IDbObjectReference GetReference(DbObjectReferenceType referenceType);

		void AddReference(IDbObjectReference reference);

		/// <summary>
		/// Records an object that depends on this one.
		/// </summary>
		void AddDependency(IDbObjectModel model);
	}
}
