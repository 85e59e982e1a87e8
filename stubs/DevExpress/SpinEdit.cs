// Stands in for DevExpress's DevExpress.XtraEditors.SpinEdit (DevExpress is not to be used): an editor
// holding a WinForms numeric up-down, whose Properties hold its range, step and edit mask (the number of
// decimals a float value shows is that of the mask, e.g. "#0.00" or "n2").
using System;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class SpinEdit : BaseEdit
    {
        public SpinEdit()
            : base(new NumericUpDown())
        {
            UpDown.ValueChanged += (s, e) => OnEditValueChanged();
            Properties = new RepositoryItemSpinEdit(this);
        }

        public RepositoryItemSpinEdit Properties { get; }

        public decimal Value
        {
            get => UpDown.Value;
            set => UpDown.Value = value;
        }

        public override object EditValue
        {
            get => Value;
            set => Value = Convert.ToDecimal(value);
        }

        internal NumericUpDown UpDown => (NumericUpDown)Editor;
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemSpinEdit : RepositoryItem
    {
        private readonly SpinEdit _owner;
        private bool _isFloatValue;

        internal RepositoryItemSpinEdit(SpinEdit owner)
        {
            _owner = owner;
            Mask.EditMaskChanged += (s, e) => UpdateDecimalPlaces();
        }

        /// <summary>
        /// The editor takes whole numbers unless IsFloatValue is set, which is what the masks "#0" ask.
        /// </summary>
        public MaskProperties Mask { get; } = new MaskProperties();

        public string EditMask
        {
            get => Mask.EditMask;
            set => Mask.EditMask = value;
        }

        /// <summary>
        /// Whether the value may have decimals (as many as the mask shows).
        /// </summary>
        public bool IsFloatValue
        {
            get => _isFloatValue;
            set
            {
                _isFloatValue = value;
                UpdateDecimalPlaces();
            }
        }

        /// <summary>
        /// Kept only: the editor always holds a number.
        /// </summary>
        public DefaultBoolean AllowNullInput { get; set; } = DefaultBoolean.Default;

        /// <summary>
        /// Kept only: the value is taken as it is typed.
        /// </summary>
        public bool ValidateOnEnterKey { get; set; }

        /// <summary>
        /// Kept only: the up-down shows the value with the mask's decimals.
        /// </summary>
        public FormatInfo DisplayFormat { get; } = new FormatInfo();

        public decimal Increment
        {
            get => _owner.UpDown.Increment;
            set => _owner.UpDown.Increment = value;
        }

        public decimal MaxValue
        {
            get => _owner.UpDown.Maximum;
            set => _owner.UpDown.Maximum = value;
        }

        public decimal MinValue
        {
            get => _owner.UpDown.Minimum;
            set => _owner.UpDown.Minimum = value;
        }

        private void UpdateDecimalPlaces()
        {
            string mask = Mask.EditMask ?? string.Empty;
            int decimals = 0;
            if (_isFloatValue)
            {
                int point = mask.IndexOf('.');
                if (point >= 0)
                {
                    while (point + 1 + decimals < mask.Length && (mask[point + 1 + decimals] == '0' || mask[point + 1 + decimals] == '#'))
                    {
                        decimals++;
                    }
                }
                else if (mask.Length > 1 && char.IsLetter(mask[0]) && int.TryParse(mask.Substring(1), out int digits))
                {
                    decimals = digits;
                }
            }
            _owner.UpDown.DecimalPlaces = Math.Min(decimals, 28);
        }
    }
}

namespace DevExpress.XtraEditors.Mask
{
    public class MaskProperties
    {
        private string _editMask;

        public string EditMask
        {
            get => _editMask;
            set
            {
                _editMask = value;
                EditMaskChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool ShowPlaceHolders { get; set; }

        /// <summary>
        /// Kept only: the editor shows the value as it edits it.
        /// </summary>
        public bool UseMaskAsDisplayFormat { get; set; }

        internal event EventHandler EditMaskChanged;
    }
}
