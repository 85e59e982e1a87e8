// Stands in for DevExpress's DevExpress.Utils.AppearanceObject, TextOptions, WordWrap and Trimming
// (DevExpress is not to be used): the font an editor draws its text with, applied when Options.UseFont
// is set, the style added to the editor's own font (FontStyleDelta), whether its text wraps (kept only:
// a label of a fixed width wraps anyway) and its horizontal alignment.
using System;
using System.Drawing;

namespace DevExpress.Utils
{
    public enum WordWrap
    {
        Default,
        Wrap,
        NoWrap
    }

    public enum Trimming
    {
        Default,
        None,
        Character,
        Word,
        EllipsisCharacter,
        EllipsisWord,
        EllipsisPath
    }

    public class TextOptions
    {
        private HorzAlignment _hAlignment;

        public WordWrap WordWrap { get; set; }

        /// <summary>
        /// Kept only: the text is cut as WinForms cuts it.
        /// </summary>
        public Trimming Trimming { get; set; }

        public HorzAlignment HAlignment
        {
            get => _hAlignment;
            set
            {
                _hAlignment = value;
                HAlignmentChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        internal event EventHandler HAlignmentChanged;
    }

    public class AppearanceObject
    {
        private Font _font;
        private FontStyle _fontStyleDelta;

        public AppearanceObject()
        {
            Options = new AppearanceOptions(this);
        }

        public TextOptions TextOptions { get; } = new TextOptions();

        /// <summary>
        /// The style the editor's font is drawn with, over its own.
        /// </summary>
        public FontStyle FontStyleDelta
        {
            get => _fontStyleDelta;
            set { _fontStyleDelta = value; OnChanged(); }
        }

        public event EventHandler Changed;

        public Font Font
        {
            get => _font;
            set { _font = value; OnChanged(); }
        }

        public AppearanceOptions Options { get; }

        internal void OnChanged() => Changed?.Invoke(this, EventArgs.Empty);
    }

    public class AppearanceOptions
    {
        private readonly AppearanceObject _owner;
        private bool _useFont;

        internal AppearanceOptions(AppearanceObject owner)
        {
            _owner = owner;
        }

        public bool UseFont
        {
            get => _useFont;
            set { _useFont = value; _owner.OnChanged(); }
        }

        public bool UseTextOptions { get; set; }
    }
}
