// Stands in for DevExpress's DevExpress.XtraEditors.DateEdit, its Repository.RepositoryItemDateEdit,
// RepositoryItemTimeEdit and CalendarView (DevExpress is not to be used): an editor holding a WinForms
// date-time picker that shows the value as the edit mask (a .NET date format) says; the calendar's
// look and time editing are kept only.
using System;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class DateEdit : BaseEdit
    {
        public DateEdit()
            : base(new DateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = "d" })
        {
            Picker.ValueChanged += (s, e) => OnEditValueChanged();
            Properties = new RepositoryItemDateEdit(this);
        }

        public RepositoryItemDateEdit Properties { get; }

        public DateTime DateTime
        {
            get => Picker.Value;
            set => Picker.Value = value;
        }

        public override object EditValue
        {
            get => DateTime;
            set => DateTime = Convert.ToDateTime(value);
        }

        internal DateTimePicker Picker => (DateTimePicker)Editor;
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public enum CalendarView
    {
        Default,
        Classic,
        Vista,
        TouchUI
    }

    public class RepositoryItemTimeEdit : RepositoryItem
    {
        /// <summary>
        /// Kept only: the picker edits the time as the date editor's mask shows it.
        /// </summary>
        public string EditMask { get; set; }
    }

    public class RepositoryItemDateEdit : RepositoryItem
    {
        private readonly DateEdit _owner;

        internal RepositoryItemDateEdit(DateEdit owner)
        {
            _owner = owner;
        }

        /// <summary>
        /// The format the picker shows and edits the value in.
        /// </summary>
        public string EditMask
        {
            get => _owner.Picker.CustomFormat;
            set => _owner.Picker.CustomFormat = string.IsNullOrEmpty(value) ? "d" : value;
        }

        /// <summary>
        /// Kept only: the picker shows the value as the edit mask says.
        /// </summary>
        public FormatInfo DisplayFormat { get; } = new FormatInfo();

        /// <summary>
        /// Kept only: the picker always holds a value.
        /// </summary>
        public DefaultBoolean AllowNullInput { get; set; } = DefaultBoolean.Default;

        public DefaultBoolean CalendarTimeEditing { get; set; } = DefaultBoolean.Default;

        public CalendarView CalendarView { get; set; }

        /// <summary>
        /// Kept only: the picker's parts are edited one at a time whatever this says.
        /// </summary>
        public TextEditStyles TextEditStyle { get; set; }

        public bool ValidateOnEnterKey { get; set; }

        public RepositoryItemTimeEdit CalendarTimeProperties { get; } = new RepositoryItemTimeEdit();
    }
}
