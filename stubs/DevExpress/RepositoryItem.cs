// Stands in for DevExpress's DevExpress.XtraEditors.Repository.RepositoryItem (DevExpress is not to be
// used): the settings of an editor, kept by the editor's Properties.
using System.ComponentModel;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItem : ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
