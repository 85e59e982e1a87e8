// Stands in for DevExpress's DevExpress.XtraEditors.Repository.RepositoryItemMRUEdit (DevExpress is not
// to be used): a combo box's settings whose editor puts each text entered (on Enter or leaving it) first
// among its items, once.
using System.Windows.Forms;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemMRUEdit : RepositoryItemComboBox
    {
        public RepositoryItemMRUEdit()
        {
            Editor.Validated += (s, e) => AddItem(Editor.Text);
            Editor.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Return)
                {
                    AddItem(Editor.Text);
                }
            };
        }

        private void AddItem(string text)
        {
            if (string.IsNullOrEmpty(text) || (Items.Count > 0 && Equals(Items[0], text)))
            {
                return;
            }
            Items.Remove(text);
            Items.Insert(0, text);
            Editor.Text = text;
        }
    }
}
