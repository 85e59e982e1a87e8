// Stands in for DevExpress's DevExpress.XtraBars.LinkPersistInfo and LinksInfo (DevExpress is not to be
// used): the items a bar or popup menu shows, in order; BeginGroup puts a separator before the item.
using System;
using System.Collections.ObjectModel;

namespace DevExpress.XtraBars
{
    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item)
            : this(item, false)
        {
        }

        public LinkPersistInfo(BarItem item, bool beginGroup)
        {
            Item = item;
            BeginGroup = beginGroup;
        }

        public BarItem Item { get; }

        public bool BeginGroup { get; }
    }

    /// <summary>
    /// A bar shown already is built again when its links change.
    /// </summary>
    public class LinksInfo : Collection<LinkPersistInfo>
    {
        private readonly Action _changed;

        internal LinksInfo(Action changed)
        {
            _changed = changed;
        }

        public void AddRange(LinkPersistInfo[] links)
        {
            foreach (LinkPersistInfo link in links)
            {
                Items.Add(link);
            }
            _changed?.Invoke();
        }

        protected override void InsertItem(int index, LinkPersistInfo item)
        {
            base.InsertItem(index, item);
            _changed?.Invoke();
        }

        protected override void SetItem(int index, LinkPersistInfo item)
        {
            base.SetItem(index, item);
            _changed?.Invoke();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            _changed?.Invoke();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            _changed?.Invoke();
        }
    }
}
