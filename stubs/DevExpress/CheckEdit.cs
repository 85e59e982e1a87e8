// Stands in for DevExpress's DevExpress.XtraEditors.CheckEdit (DevExpress is not to be used): a WinForms
// check box (CheckState and CheckStateChanged are the check box's) whose Properties hold its caption,
// width mode and whether it takes the grayed state.
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class CheckEdit : CheckBox
    {
        public CheckEdit()
        {
            Properties = new RepositoryItemCheckEdit(this);
        }

        public RepositoryItemCheckEdit Properties { get; }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemCheckEdit : RepositoryItem
    {
        private readonly CheckEdit _owner;

        internal RepositoryItemCheckEdit(CheckEdit owner)
        {
            _owner = owner;
        }

        public string Caption
        {
            get => _owner.Text;
            set => _owner.Text = value;
        }

        public bool AutoWidth
        {
            get => _owner.AutoSize;
            set => _owner.AutoSize = value;
        }

        /// <summary>
        /// A click cycles through the grayed state only while this is set; turning it off keeps the
        /// state the box has.
        /// </summary>
        public bool AllowGrayed
        {
            get => _owner.ThreeState;
            set => _owner.ThreeState = value;
        }
    }
}
