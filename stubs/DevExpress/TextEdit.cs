// Stands in for DevExpress's DevExpress.XtraEditors.TextEdit and its Repository.RepositoryItemTextEdit
// (DevExpress is not to be used): a WinForms text box whose Properties hold its password masking
// (DisplayText is the text as a CustomDisplayText handler shows it). A
// RepositoryItemTextEdit made on its own (a grid column's default editor) keeps its settings only.
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class TextEdit : TextBox
    {
        public TextEdit()
        {
            Properties = new RepositoryItemTextEdit(this);
        }

        public RepositoryItemTextEdit Properties { get; }

        /// <summary>
        /// The ToolTip that shows every editor's ToolTip text.
        /// </summary>
        internal static readonly ToolTip ToolTips = new ToolTip();

        /// <summary>
        /// The text shown as the mouse rests on the editor.
        /// </summary>
        public string ToolTip
        {
            get => ToolTips.GetToolTip(this);
            set => ToolTips.SetToolTip(this, value);
        }

        /// <summary>
        /// The edited value: the text.
        /// </summary>
        public object EditValue
        {
            get => Text;
            set => Text = Convert.ToString(value);
        }

        /// <summary>
        /// Asked for the text shown for the value (DisplayText).
        /// </summary>
        public event CustomDisplayTextEventHandler CustomDisplayText;

        /// <summary>
        /// The text shown for the value: the text, or what a CustomDisplayText handler makes of it.
        /// </summary>
        public string DisplayText
        {
            get
            {
                var args = new CustomDisplayTextEventArgs(EditValue, Text);
                CustomDisplayText?.Invoke(this, args);
                return args.DisplayText;
            }
        }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemTextEdit : RepositoryItem
    {
        private readonly TextEdit _owner;
        private char _passwordChar;
        private bool _useSystemPasswordChar;

        public RepositoryItemTextEdit()
        {
        }

        internal RepositoryItemTextEdit(TextEdit owner)
        {
            _owner = owner;
        }

        /// <summary>
        /// The character shown for each one typed; '\0' shows the text.
        /// </summary>
        public char PasswordChar
        {
            get => _owner?.PasswordChar ?? _passwordChar;
            set
            {
                _passwordChar = value;
                if (_owner != null)
                {
                    _owner.PasswordChar = value;
                }
            }
        }

        /// <summary>
        /// Whether the text is masked with the system's password character.
        /// </summary>
        public bool UseSystemPasswordChar
        {
            get => _owner?.UseSystemPasswordChar ?? _useSystemPasswordChar;
            set
            {
                _useSystemPasswordChar = value;
                if (_owner != null)
                {
                    _owner.UseSystemPasswordChar = value;
                }
            }
        }
    }
}
