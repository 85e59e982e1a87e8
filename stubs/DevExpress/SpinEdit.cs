// Stands in for DevExpress's DevExpress.XtraEditors.SpinEdit (DevExpress is not to be used): a WinForms
// numeric up-down whose Properties hold its range and edit mask.
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class SpinEdit : NumericUpDown
    {
        public SpinEdit()
        {
            Properties = new RepositoryItemSpinEdit(this);
        }

        public RepositoryItemSpinEdit Properties { get; }

        public object EditValue
        {
            get => Value;
            set => Value = Convert.ToDecimal(value);
        }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemSpinEdit : RepositoryItem
    {
        private readonly SpinEdit _owner;

        internal RepositoryItemSpinEdit(SpinEdit owner)
        {
            _owner = owner;
        }

        /// <summary>
        /// The editor takes whole numbers only, which is what the masks "#0" ask.
        /// </summary>
        public MaskProperties Mask { get; } = new MaskProperties();

        public decimal MaxValue
        {
            get => _owner.Maximum;
            set => _owner.Maximum = value;
        }

        public decimal MinValue
        {
            get => _owner.Minimum;
            set => _owner.Minimum = value;
        }
    }
}

namespace DevExpress.XtraEditors.Mask
{
    public class MaskProperties
    {
        public string EditMask { get; set; }

        public bool ShowPlaceHolders { get; set; }
    }
}
