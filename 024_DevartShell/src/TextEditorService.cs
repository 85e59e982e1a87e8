using System.Drawing;
using System.Windows.Forms;

namespace Devart.Shell
{
    public enum TextEditorType
    {
        Sql
    }

    /// <summary>
    /// A text editor control.
    /// </summary>
    public interface ICodeEditor
    {
        string Text { get; set; }

        /// <summary>
        /// What the language service keeps of the editor's text (its scope moniker, …); set by
        /// ILanguageService.CreateEditorSource.
        /// </summary>
        IEditorSource EditorSource { get; set; }
    }

    public class TextEditorService
    {
        public ICodeEditor CreateEditor(TextEditorType type) => new CodeEditor();

        /// <summary>
        /// Plain text in a fixed-width font, unwrapped.
        /// </summary>
        private class CodeEditor : TextBox, ICodeEditor
        {
            public CodeEditor()
            {
                Multiline = true;
                AcceptsTab = true;
                WordWrap = false;
                ScrollBars = ScrollBars.Both;
                Font = new Font(FontFamily.GenericMonospace, 10f);
            }

            public IEditorSource EditorSource { get; set; }
        }
    }
}
