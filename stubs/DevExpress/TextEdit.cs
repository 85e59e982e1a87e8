// Stands in for DevExpress's DevExpress.XtraEditors.TextEdit and its Repository.RepositoryItemTextEdit
// (DevExpress is not to be used): a WinForms text box whose Properties hold its password masking. A
// RepositoryItemTextEdit made on its own (a grid column's default editor) keeps its settings only.
using System;
using System.Windows.Forms;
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
        /// The edited value: the text.
        /// </summary>
        public object EditValue
        {
            get => Text;
            set => Text = Convert.ToString(value);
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
