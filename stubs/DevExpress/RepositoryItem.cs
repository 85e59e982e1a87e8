// Stands in for DevExpress's DevExpress.XtraEditors.Repository.RepositoryItem and RepositoryItemCollection
// (DevExpress is not to be used): the settings of an editor, kept by the editor's Properties, a bar's
// edit item or a grid's column; a BarManager's or grid's RepositoryItems lists those it uses.
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItem : ISupportInitialize
    {
        public string Name { get; set; }

        /// <summary>
        /// Kept only: the editors are as tall as WinForms makes them.
        /// </summary>
        public bool AutoHeight { get; set; } = true;

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class RepositoryItemCollection : Collection<RepositoryItem>
    {
        public void AddRange(RepositoryItem[] items)
        {
            foreach (RepositoryItem item in items)
            {
                Add(item);
            }
        }
    }
}
