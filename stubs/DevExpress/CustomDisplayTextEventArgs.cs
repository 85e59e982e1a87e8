// Stands in for DevExpress's DevExpress.XtraEditors.Controls.CustomDisplayTextEventArgs and its handler
// (DevExpress is not to be used): an editor's value and the text shown for it, which a handler may set.
using System;

namespace DevExpress.XtraEditors.Controls
{
    public delegate void CustomDisplayTextEventHandler(object sender, CustomDisplayTextEventArgs e);

    public class CustomDisplayTextEventArgs : EventArgs
    {
        public CustomDisplayTextEventArgs(object value, string displayText)
        {
            Value = value;
            DisplayText = displayText;
        }

        public object Value { get; }

        public string DisplayText { get; set; }
    }
}
