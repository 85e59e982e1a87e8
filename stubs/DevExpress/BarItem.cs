// Stands in for DevExpress's DevExpress.XtraBars.BarItem, BarItemVisibility, BarItemPaintStyle and the
// ItemClick event (DevExpress is not to be used): a command shown as a WinForms tool strip item in each
// bar and popup menu that links it. Caption, Hint, Enabled, Visibility, ImageIndex and PaintStyle show in
// every item made for it, also after the bar or menu is built; the image is the BarManager's Images at
// ImageIndex. A click on an item (or PerformClick) raises ItemClick, with the item's BarManager as the
// sender.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public enum BarItemVisibility
    {
        Always,
        Never
    }

    /// <summary>
    /// What a bar's button shows (a menu item shows its image and caption whatever this says).
    /// Standard and CaptionInMenu: the image, or the caption when it has none; Caption: the caption;
    /// CaptionGlyph: both.
    /// </summary>
    public enum BarItemPaintStyle
    {
        Standard,
        Caption,
        CaptionInMenu,
        CaptionGlyph
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item)
        {
            Item = item;
        }

        public BarItem Item { get; }
    }

    public abstract class BarItem : Component
    {
        private readonly List<ToolStripItem> _toolStripItems = new List<ToolStripItem>();
        private string _caption = string.Empty;
        private string _hint = string.Empty;
        private bool _enabled = true;
        private BarItemVisibility _visibility;
        private int _imageIndex = -1;
        private BarItemPaintStyle _paintStyle;

        public event ItemClickEventHandler ItemClick;

        public string Caption
        {
            get => _caption;
            set
            {
                _caption = value ?? string.Empty;
                UpdateToolStripItems();
            }
        }

        /// <summary>
        /// The tooltip; while it is empty a bar's button shows its caption as its tooltip.
        /// </summary>
        public string Hint
        {
            get => _hint;
            set
            {
                _hint = value ?? string.Empty;
                UpdateToolStripItems();
            }
        }

        public int Id { get; set; } = -1;

        public string Name { get; set; }

        public bool Enabled
        {
            get => _enabled;
            set
            {
                _enabled = value;
                UpdateToolStripItems();
            }
        }

        public BarItemVisibility Visibility
        {
            get => _visibility;
            set
            {
                _visibility = value;
                UpdateToolStripItems();
            }
        }

        /// <summary>
        /// The image's index in the BarManager's Images, -1 for none. A bar's button with an image
        /// shows the image only, one without shows its caption; a menu item shows both.
        /// </summary>
        public int ImageIndex
        {
            get => _imageIndex;
            set
            {
                _imageIndex = value;
                UpdateToolStripItems();
            }
        }

        public BarItemPaintStyle PaintStyle
        {
            get => _paintStyle;
            set
            {
                _paintStyle = value;
                UpdateToolStripItems();
            }
        }

        /// <summary>
        /// The BarManager whose Items hold this item.
        /// </summary>
        public BarManager Manager { get; internal set; }

        /// <summary>
        /// Raises ItemClick (as a click on the item would, though it takes none while disabled).
        /// </summary>
        public void PerformClick()
        {
            OnClick();
        }

        internal virtual void OnClick()
        {
            RaiseItemClick();
        }

        internal void RaiseItemClick()
        {
            ItemClick?.Invoke(Manager ?? (object)this, new ItemClickEventArgs(this));
        }

        /// <summary>
        /// A button for a bar, a menu item for a popup menu, showing this item until released.
        /// </summary>
        internal ToolStripItem CreateToolStripItem(bool inMenu)
        {
            ToolStripItem item = NewToolStripItem(inMenu);
            item.Tag = this;
            item.Click += (s, e) => OnClick();
            _toolStripItems.Add(item);
            UpdateToolStripItem(item);
            return item;
        }

        /// <summary>
        /// A menu item, or a button for a bar.
        /// </summary>
        internal virtual ToolStripItem NewToolStripItem(bool inMenu)
        {
            return inMenu ? (ToolStripItem)new ToolStripMenuItem() : new ToolStripButton();
        }

        internal virtual void ReleaseToolStripItem(ToolStripItem item)
        {
            _toolStripItems.Remove(item);
        }

        internal void UpdateToolStripItems()
        {
            foreach (ToolStripItem item in _toolStripItems)
            {
                UpdateToolStripItem(item);
            }
        }

        internal virtual void UpdateToolStripItem(ToolStripItem item)
        {
            ImageList images = Manager?.Images;
            bool hasImage = images != null && _imageIndex >= 0 && _imageIndex < images.Images.Count;
            // An item without a caption shows its hint, so that it can be told apart (the images are
            // blank).
            bool hintShown = string.IsNullOrEmpty(_caption);
            item.Text = hintShown ? _hint : _caption;
            item.ToolTipText = _hint;
            item.Enabled = _enabled;
            item.Available = _visibility != BarItemVisibility.Never;
            item.ImageIndex = hasImage ? _imageIndex : -1;
            item.DisplayStyle = item is ToolStripMenuItem ? ToolStripItemDisplayStyle.ImageAndText
                : _paintStyle == BarItemPaintStyle.Caption ? ToolStripItemDisplayStyle.Text
                : hasImage && !hintShown && _paintStyle != BarItemPaintStyle.CaptionGlyph ? ToolStripItemDisplayStyle.Image : ToolStripItemDisplayStyle.ImageAndText;
        }
    }
}
