using Devart.Shell;

namespace Devart.SytaTor
{
	/// <summary>
	/// The SQL language of code editors.
	/// </summary>
	public interface ILanguageService
	{
		/// <summary>
		/// Gives the editor its EditorSource.
		/// </summary>
		void CreateEditorSource(ICodeEditor editor);
	}
}
