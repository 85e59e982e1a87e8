// Stands in for DevExpress's DevExpress.Utils.FormatInfo (DevExpress is not to be used): how a grid
// column's values are turned into the text its cells show (or an editor's value into the text it shows).
using System;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.Utils
{
    public class FormatInfo
    {
        /// <summary>
        /// The provider the values are formatted with; null shows them as they are. With FormatType
        /// Custom, a provider that gives an ICustomFormatter has a value shown as that formatter's
        /// text for it.
        /// </summary>
        public IFormatProvider Format { get; set; }

        public FormatType FormatType { get; set; }

        /// <summary>
        /// The format a value that can be formatted is shown in (e.g. "n2"); empty for none.
        /// </summary>
        public string FormatString { get; set; } = string.Empty;

        /// <summary>
        /// The text the value shows: the custom formatter's (null as nothing) for Custom, else the
        /// value in the provider's terms (nothing for null or DBNull).
        /// </summary>
        internal string GetDisplayText(object value)
        {
            if (FormatType == FormatType.Custom && Format?.GetFormat(typeof(ICustomFormatter)) is ICustomFormatter formatter)
            {
                return formatter.Format(null, value, Format) ?? string.Empty;
            }
            if (!string.IsNullOrEmpty(FormatString) && value is IFormattable formattable)
            {
                return formattable.ToString(FormatString, Format);
            }
            if (Format == null || value == null || value is DBNull)
            {
                return ColumnView.DefaultDisplayText(value);
            }
            return Convert.ToString(value, Format);
        }
    }
}
