/*
 * Gives every code editor it is called with a new DbEditorSource, so no two editors share one.
 */
using Devart.Shell;

namespace Devart.SytaTor
{
	internal class SqlLanguageService : ILanguageService
	{
		public void CreateEditorSource(ICodeEditor editor)
		{
			editor.EditorSource = new DbEditorSource();
		}
	}
}
