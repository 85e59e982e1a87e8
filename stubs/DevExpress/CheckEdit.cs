// Stands in for DevExpress's DevExpress.XtraEditors.CheckEdit and DevExpress.XtraEditors.Controls.CheckStyles
// (DevExpress is not to be used): a WinForms check box (CheckState and CheckStateChanged are the check
// box's) whose Properties hold its caption, width mode, whether it takes the grayed state, its check
// style and its radio group. A CheckEdit of a radio group (RadioGroupIndex 0 or more) acts as a radio
// button: checking it unchecks the others of its group in the same parent, and a click on it while it
// is checked leaves it checked. A RepositoryItemCheckEdit made on its own (a grid column's editor) keeps
// its settings for whoever draws the checks. EditValue is the check, or a value of another kind whose
// check the repository item's GetStateByValue gives; EditorClassInfo names the editor's registration.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors
{
    public class CheckEdit : CheckBox
    {
        private static readonly EditorClassInfo CheckEditInfo = new EditorClassInfo("CheckEdit", typeof(CheckEdit),
            typeof(RepositoryItemCheckEdit), typeof(CheckEditViewInfo), new CheckEditPainter(), true);

        private object editValue;

        public CheckEdit()
        {
            Properties = new RepositoryItemCheckEdit(this);
            ViewInfo = new CheckEditViewInfo(() => base.CheckState = Properties.StateByValue(EditValue));
        }

        public RepositoryItemCheckEdit Properties { get; }

        public CheckEditViewInfo ViewInfo { get; }

        /// <summary>
        /// Raised when the value changes (the check, or EditValue set).
        /// </summary>
        public event EventHandler EditValueChanged;

        protected virtual EditorClassInfo EditorClassInfo => CheckEditInfo;

        /// <summary>
        /// The edited value: the check (a bool, null when grayed) unless a value of another kind was
        /// set, whose check the repository item's GetStateByValue gives.
        /// </summary>
        public virtual object EditValue
        {
            get
            {
                if (editValue != null && !(editValue is bool))
                {
                    return editValue;
                }
                return base.CheckState == CheckState.Indeterminate ? null : (object)Checked;
            }
            set
            {
                editValue = value;
                base.CheckState = Properties.StateByValue(value);
                OnEditValueChanged();
            }
        }

        public new virtual CheckState CheckState
        {
            get => base.CheckState;
            set => base.CheckState = value;
        }

        protected virtual void OnEditValueChanged()
        {
            EditValueChanged?.Invoke(this, EventArgs.Empty);
        }

        private bool IsRadio => Properties.RadioGroupIndex >= 0;

        /// <summary>
        /// A radio CheckEdit that is checked stays checked when clicked.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            if (!IsRadio || !Checked || !AutoCheck)
            {
                base.OnClick(e);
                return;
            }
            AutoCheck = false;
            try
            {
                base.OnClick(e);
            }
            finally
            {
                AutoCheck = true;
            }
        }

        /// <summary>
        /// A radio CheckEdit that becomes checked first unchecks the others of its group in its
        /// parent, then tells of its own change.
        /// </summary>
        protected override void OnCheckedChanged(EventArgs e)
        {
            if (IsRadio && Checked && Parent != null)
            {
                foreach (Control control in Parent.Controls)
                {
                    if (control is CheckEdit other && other != this && other.Checked
                        && other.Properties.RadioGroupIndex == Properties.RadioGroupIndex)
                    {
                        other.Checked = false;
                    }
                }
            }
            base.OnCheckedChanged(e);
        }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemCheckEdit : RepositoryItem
    {
        private readonly CheckEdit _owner;
        private string _caption = string.Empty;
        private bool _autoWidth;
        private bool _allowGrayed;
        private HorzAlignment _glyphAlignment;

        private static readonly EditorClassInfo CheckEditInfo = new EditorClassInfo("CheckEdit", typeof(CheckEdit),
            typeof(RepositoryItemCheckEdit), typeof(CheckEditViewInfo), new CheckEditPainter(), true);

        public RepositoryItemCheckEdit()
        {
        }

        protected virtual EditorClassInfo EditorClassInfo => CheckEditInfo;

        /// <summary>
        /// The check a value shows: true checked, false unchecked, null or DBNull grayed when that is
        /// allowed (else unchecked), anything else unchecked.
        /// </summary>
        protected virtual CheckState GetStateByValue(object val, bool allowGrayed)
        {
            if (val is bool check)
            {
                return check ? CheckState.Checked : CheckState.Unchecked;
            }
            return (val == null || val is DBNull) && allowGrayed ? CheckState.Indeterminate : CheckState.Unchecked;
        }

        internal CheckState StateByValue(object val)
        {
            return GetStateByValue(val, AllowGrayed);
        }

        internal RepositoryItemCheckEdit(CheckEdit owner)
        {
            _owner = owner;
        }

        public string Caption
        {
            get => _owner != null ? _owner.Text : _caption;
            set
            {
                if (_owner != null)
                {
                    _owner.Text = value;
                }
                else
                {
                    _caption = value ?? string.Empty;
                }
            }
        }

        public bool AutoWidth
        {
            get => _owner?.AutoSize ?? _autoWidth;
            set
            {
                if (_owner != null)
                {
                    _owner.AutoSize = value;
                }
                else
                {
                    _autoWidth = value;
                }
            }
        }

        /// <summary>
        /// A click cycles through the grayed state only while this is set; turning it off keeps the
        /// state the box has.
        /// </summary>
        public bool AllowGrayed
        {
            get => _owner?.ThreeState ?? _allowGrayed;
            set
            {
                if (_owner != null)
                {
                    _owner.ThreeState = value;
                }
                else
                {
                    _allowGrayed = value;
                }
            }
        }

        /// <summary>
        /// Where the box sits across the editor: Near at the left, Far at the right, Center (and, in
        /// a grid cell, Default) in the middle; a CheckEdit left at Default keeps its box's place.
        /// </summary>
        public HorzAlignment GlyphAlignment
        {
            get => _glyphAlignment;
            set
            {
                _glyphAlignment = value;
                if (_owner != null && value != HorzAlignment.Default)
                {
                    _owner.CheckAlign = value == HorzAlignment.Near ? ContentAlignment.MiddleLeft
                        : value == HorzAlignment.Far ? ContentAlignment.MiddleRight : ContentAlignment.MiddleCenter;
                }
            }
        }

        /// <summary>
        /// Kept only: the stand-in is drawn as a check box whatever the style.
        /// </summary>
        public CheckStyles CheckStyle { get; set; } = CheckStyles.Standard;

        /// <summary>
        /// The radio group the editor belongs to, -1 for none: of the CheckEdits of a group in one
        /// parent control, at most one is checked.
        /// </summary>
        public int RadioGroupIndex { get; set; } = -1;
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum CheckStyles
    {
        Standard,
        Radio,
        UserDefined,
        Radio06
    }
}
