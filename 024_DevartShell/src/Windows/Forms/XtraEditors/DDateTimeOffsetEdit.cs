using System;
using DevExpress.XtraEditors;

namespace Devart.Windows.Forms.XtraEditors
{
    /// <summary>
    /// A date editor of a DateTimeOffset: the date and time are edited, the offset is the one of the
    /// value set (the local one at first).
    /// </summary>
    public class DDateTimeOffsetEdit : DateEdit
    {
        private TimeSpan offset = DateTimeOffset.Now.Offset;

        public override object EditValue
        {
            get => new DateTimeOffset(DateTime.SpecifyKind(DateTime, DateTimeKind.Unspecified), offset);
            set
            {
                var dateTimeOffset = value is DateTimeOffset given ? given : new DateTimeOffset(Convert.ToDateTime(value));
                offset = dateTimeOffset.Offset;
                DateTime = dateTimeOffset.DateTime;
            }
        }
    }
}
