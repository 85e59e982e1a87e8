// Stands in for DevExpress's DevExpress.XtraBars.LinkPersistInfo, BarLinkUserDefines and LinksInfo
// (DevExpress is not to be used): the items a bar or popup menu shows, in order; BeginGroup puts a
// separator before the item, a link not Visible is not shown, and with UserDefine Width the item is
// Width wide.
using System;
using System.Collections.ObjectModel;

namespace DevExpress.XtraBars
{
    [Flags]
    public enum BarLinkUserDefines
    {
        None = 0,
        Width = 1
    }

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

        /// <summary>
        /// keyTip and mostRecentlyUsed are kept only.
        /// </summary>
        public LinkPersistInfo(BarLinkUserDefines userDefine, BarItem item, string keyTip, bool beginGroup, bool visible, bool mostRecentlyUsed, int width)
            : this(item, beginGroup)
        {
            UserDefine = userDefine;
            KeyTip = keyTip;
            Visible = visible;
            MostRecentlyUsed = mostRecentlyUsed;
            Width = width;
        }

        public BarItem Item { get; }

        public bool BeginGroup { get; }

        public BarLinkUserDefines UserDefine { get; }

        public string KeyTip { get; }

        public bool Visible { get; } = true;

        public bool MostRecentlyUsed { get; } = true;

        public int Width { get; }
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
