using System;
using DevExpress.XtraEditors.Repository;

namespace Devart.SytaTor.Controls
{
	public enum RepositoryEditorType
	{
		/// <summary>
		/// The provider's editor of its own value type (an Oracle date, …).
		/// </summary>
		RepositoryProvider
	}

	/// <summary>
	/// A provider's grid cell editors for its value types.
	/// </summary>
	public interface IRepositoryItemFactory
	{
		RepositoryItem CreateRepositoryEditor(RepositoryEditorType editorType, Type valueType);
	}
}
