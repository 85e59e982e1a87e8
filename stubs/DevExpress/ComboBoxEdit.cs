// Stands in for DevExpress's DevExpress.XtraEditors.ComboBoxEdit (DevExpress is not to be used): a
// WinForms combo box whose Properties hold its items, buttons and text edit style. QueryPopUp is raised
// as the list drops down, so a handler can fill it; cancelling it closes the list again.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class ComboBoxEdit : ComboBox
    {
        public ComboBoxEdit()
        {
            Properties = new RepositoryItemComboBox(this);
        }

        public event CancelEventHandler QueryPopUp;

        public RepositoryItemComboBox Properties { get; }

        /// <summary>
        /// The edited value: the text.
        /// </summary>
        public object EditValue
        {
            get => Text;
            set => Text = System.Convert.ToString(value);
        }

        protected override void OnDropDown(EventArgs e)
        {
            var args = new CancelEventArgs();
            QueryPopUp?.Invoke(this, args);
            if (args.Cancel)
            {
                // The list is being shown now; it is closed once it is.
                BeginInvoke(new MethodInvoker(() => DroppedDown = false));
                return;
            }
            base.OnDropDown(e);
        }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemComboBox : RepositoryItem
    {
        private readonly ComboBoxEdit _owner;
        private TextEditStyles _textEditStyle;

        internal RepositoryItemComboBox(ComboBoxEdit owner)
        {
            _owner = owner;
            Buttons.Add(new EditorButton(ButtonPredefines.Combo));
        }

        public ComboBox.ObjectCollection Items => _owner.Items;

        /// <summary>
        /// A new combo has its Combo button first; the combo's own drop-down button stands for it.
        /// Buttons added go after it.
        /// </summary>
        public List<EditorButton> Buttons { get; } = new List<EditorButton>();

        /// <summary>
        /// DisableTextEditor: the text can only be picked from the list.
        /// </summary>
        public TextEditStyles TextEditStyle
        {
            get => _textEditStyle;
            set
            {
                _textEditStyle = value;
                _owner.DropDownStyle = value == TextEditStyles.Standard ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
            }
        }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum TextEditStyles
    {
        Standard,
        DisableTextEditor
    }

    public enum ButtonPredefines
    {
        Combo
    }

    public class EditorButton
    {
        public EditorButton(ButtonPredefines kind)
        {
            Kind = kind;
        }

        public ButtonPredefines Kind { get; }

        /// <summary>
        /// Kept only: the combo's drop-down button shows whatever this says.
        /// </summary>
        public bool Visible { get; set; } = true;
    }
}
