using Devart.Shell;
using Devart.SytaTor.DbObjects;

namespace Devart.SytaTor.Security
{
	/// <summary>
	/// The control that edits one object of a type in the security manager.
	/// </summary>
	public interface IDbSecurityEditor
	{
		DbSecurityEditor DbObjectEditor { get; }

		/// <summary>
		/// The manager's hierarchy, handed to the pages.
		/// </summary>
		IHierarchy Hierarchy { get; set; }

		void LoadObject(DbObject dbObject);
	}
}
