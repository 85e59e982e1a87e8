// Stands in for DevExpress's DevExpress.XtraTreeList.Columns.TreeListColumn and its collection
// (DevExpress is not to be used): a column names which of a node's values GetDisplayText reads.
using System.Collections.Generic;

namespace DevExpress.XtraTreeList.Columns
{
    public class TreeListColumn
    {
        internal TreeListColumn(int absoluteIndex)
        {
            AbsoluteIndex = absoluteIndex;
        }

        /// <summary>
        /// Kept only: the stand-in's tree shows each node's first value, whatever the columns say.
        /// </summary>
        public int VisibleIndex { get; set; } = -1;

        internal int AbsoluteIndex { get; }
    }

    public class TreeListColumnCollection
    {
        private readonly List<TreeListColumn> _columns = new List<TreeListColumn>();

        internal TreeListColumnCollection()
        {
        }

        public TreeListColumn Add()
        {
            var column = new TreeListColumn(_columns.Count);
            _columns.Add(column);
            return column;
        }
    }
}
