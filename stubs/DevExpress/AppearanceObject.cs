// Stands in for DevExpress's DevExpress.Utils.AppearanceObject (DevExpress is not to be used): the
// font an editor draws its text with, applied when Options.UseFont is set.
using System;
using System.Drawing;

namespace DevExpress.Utils
{
    public class AppearanceObject
    {
        private Font _font;

        public AppearanceObject()
        {
            Options = new AppearanceOptions(this);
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
    }
}
