// Stands in for DevExpress's DevExpress.XtraEditors.ComboBoxEdit and RepositoryItemComboBox (DevExpress
// is not to be used): a WinForms combo box whose Properties hold its items, buttons and text edit style.
// QueryPopUp is raised as the list drops down, so a handler can fill it; cancelling it closes the list
// again. A RepositoryItemComboBox made on its own (a bar's or grid's editor settings) has one editor of
// its own holding its items; its KeyDown and SelectedIndexChanged come from that editor (the sender).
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
            HookProperties();
        }

        internal ComboBoxEdit(RepositoryItemComboBox properties)
        {
            Properties = properties;
            HookProperties();
        }

        public event CancelEventHandler QueryPopUp;

        public RepositoryItemComboBox Properties { get; }

        /// <summary>
        /// The text shown as the mouse rests on the editor.
        /// </summary>
        public string ToolTip
        {
            get => TextEdit.ToolTips.GetToolTip(this);
            set => TextEdit.ToolTips.SetToolTip(this, value);
        }

        /// <summary>
        /// The edited value: the text.
        /// </summary>
        public object EditValue
        {
            get => Text;
            set => Text = System.Convert.ToString(value);
        }

        private void HookProperties()
        {
            KeyDown += (s, e) => Properties.OnKeyDown(this, e);
            SelectedIndexChanged += (s, e) => Properties.OnSelectedIndexChanged(this, e);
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
        private BorderStyles _borderStyle;

        /// <summary>
        /// Settings of their own, with their editor; the buttons are added by the caller.
        /// </summary>
        public RepositoryItemComboBox()
        {
            _owner = new ComboBoxEdit(this);
        }

        internal RepositoryItemComboBox(ComboBoxEdit owner)
        {
            _owner = owner;
            Buttons.Add(new EditorButton(ButtonPredefines.Combo));
        }

        public event KeyEventHandler KeyDown;

        public event EventHandler SelectedIndexChanged;

        public ComboBox.ObjectCollection Items => _owner.Items;

        /// <summary>
        /// The editor the settings belong to.
        /// </summary>
        public ComboBoxEdit Editor => _owner;

        public BorderStyles BorderStyle
        {
            get => _borderStyle;
            set
            {
                _borderStyle = value;
                _owner.FlatStyle = value == BorderStyles.NoBorder ? FlatStyle.Flat : FlatStyle.Standard;
            }
        }

        /// <summary>
        /// Whether the text typed is completed from the items.
        /// </summary>
        public bool AutoComplete
        {
            get => _owner.AutoCompleteMode != AutoCompleteMode.None;
            set
            {
                _owner.AutoCompleteMode = value ? AutoCompleteMode.SuggestAppend : AutoCompleteMode.None;
                _owner.AutoCompleteSource = value ? AutoCompleteSource.ListItems : AutoCompleteSource.None;
            }
        }

        public int DropDownRows
        {
            get => _owner.MaxDropDownItems;
            set => _owner.MaxDropDownItems = value;
        }

        /// <summary>
        /// The longest text that can be typed; 0 for no limit.
        /// </summary>
        public int MaxLength
        {
            get => _owner.MaxLength;
            set => _owner.MaxLength = value;
        }

        /// <summary>
        /// Whether the value cannot be changed: the editor is disabled, and a grid column edited
        /// with these settings is read-only.
        /// </summary>
        public bool ReadOnly
        {
            get => !_owner.Enabled;
            set => _owner.Enabled = !value;
        }

        internal void OnKeyDown(ComboBoxEdit editor, KeyEventArgs e) => KeyDown?.Invoke(editor, e);

        /// <summary>
        /// Raises KeyDown for a key of another editor of these settings (a grid cell's).
        /// </summary>
        internal void RaiseKeyDown(object sender, KeyEventArgs e) => KeyDown?.Invoke(_owner, e);

        internal void OnSelectedIndexChanged(ComboBoxEdit editor, EventArgs e) => SelectedIndexChanged?.Invoke(editor, e);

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
