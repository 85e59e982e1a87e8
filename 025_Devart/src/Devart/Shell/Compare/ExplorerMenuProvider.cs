/*
 * Shows the Windows shell context menu for a set of files or folders that share one parent folder,
 * and turns it into a tree of ExplorerMenuItem objects. A constructor resolves the parent folder
 * and each item's id list, then QueryMenuInterfaces gets the two menu interfaces. QueryMenu fills
 * a native popup menu and copies its text, state, images and submenus into managed items.
 * InvokeMenuItem runs a chosen item using its ID and the folderPath saved during construction.
 * Calls go in this order: construct, QueryMenu, InvokeMenuItem, then Dispose to release the COM
 * references, menu and id lists.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

using Interop;


namespace Devart.Shell.Compare
{
  /// <summary>
  /// Plain managed copy of one native menu entry; its setters are internal or private, so only this
  /// assembly fills it in, mainly through ExtractMenuItems.
  /// </summary>
  public class ExplorerMenuItem
  {
    private int id;

    private bool separator;

    private List<ExplorerMenuItem> subMenu;

    private string text;

    private Image image;

    private bool enable;

    private bool isChecked;

    public int ID
    {
      get { return id; }
      internal set { id = value; }
    }

    public bool Separator
    {
      get { return separator; }
      internal set { separator = value; }
    }

    public List<ExplorerMenuItem> SubMenu
    {
      get { return subMenu; }
      private set { subMenu = value; }
    }

    public string Text
    {
      get { return text; }
      internal set { text = value; }
    }

    public Image Image
    {
      get { return image; }
      internal set { image = value; }
    }

    public bool Enable
    {
      get { return enable; }
      internal set { enable = value; }
    }

    public bool Checked
    {
      get { return isChecked; }
      internal set { isChecked = value; }
    }

    /// <summary>
    /// SubMenu starts empty and never null, so ExtractMenuItems can recurse into it directly; items
    /// start enabled.
    /// </summary>
    public ExplorerMenuItem()
    {
      SubMenu = new List<ExplorerMenuItem>();
      Enable = true;
    }
  }

  public class ExplorerMenuProvider : IDisposable
  {
    private static class Constants
    {
      public const uint CMF_EXPLORE = 0x4;
      public const uint CMF_EXTENDEDVERBS = 0x100;
      public const uint CMF_SYNCCASCADEMENU = 0x1000;
      public const int SW_SHOWNORMAL = 1;
      public const int CMIC_MASK_UNICODE = 0x4000;
      public const int CMIC_MASK_SHIFT_DOWN = 0x10000000;
      public const int CMIC_MASK_PTINVOKE = 0x20000000;
      public const int CMIC_MASK_CONTROL_DOWN = 0x40000000;
      public const int MF_GRAYED = 0x1;
      public const int MF_DISABLED = 0x2;
      public const int MF_CHECKED = 0x8;
      public const int MF_BYPOSITION = 0x400;
      public const int WM_INITMENUPOPUP = 0x117;
      public const int MIIM_CHECKMARKS = 0x8;
      public const int MIIM_BITMAP = 0x80;
      public const int MIIM_FTYPE = 0x100;
      public const int MFT_SEPARATOR = 0x800;
      public const int SHGDN_FORPARSING = 0x8000;
      public const int MAX_PATH = 260;
    }

    /// <summary>
    /// This field and contextMenu2 are both set only when both interfaces are found, so IsValid
    /// being true means contextMenu2 can be used while extracting submenus.
    /// </summary>
    private NativeMethods.IShellMenu contextMenu;

    private NativeMethods.IShellMenuCallback contextMenu2;

    private NativeMethods.IItemFolder desktopFolder;

    private NativeMethods.IItemFolder parentFolder;

    /// <summary>
    /// One id list per selected item, in input order; Dispose frees each non-zero entry.
    /// </summary>
    private IntPtr[] itemPidls;

    /// <summary>
    /// Parsing name of the parent folder, set by GetShellFolder and later sent as the working
    /// directory by InvokeMenuItem.
    /// </summary>
    private string folderPath;

    private IntPtr menuHandle = IntPtr.Zero;

    private IntPtr contextMenuPtr = IntPtr.Zero;

    private IntPtr contextMenu2Ptr = IntPtr.Zero;

    private static Guid shellFolderGuid = typeof(NativeMethods.IItemFolder).GUID;

    private static Guid contextMenuGuid = typeof(NativeMethods.IShellMenu).GUID;

    private static Guid contextMenu2Guid = typeof(NativeMethods.IShellMenuCallback).GUID;

    public bool IsValid
    {
      get { return contextMenu != null; }
    }

    /// <summary>
    /// Only the first path's directory becomes the parent folder, and every file name is parsed
    /// against it, so all paths must sit in that same folder.
    /// </summary>
    public ExplorerMenuProvider(ICollection<string> paths)
    {
      itemPidls = new IntPtr[paths.Count];
      int index = 0;
      foreach(string path in paths)
      {
        if (parentFolder == null)
          parentFolder = GetShellFolder(Path.GetDirectoryName(path));
        uint pchEaten1 = 0;
        int attributes = 0;
        IntPtr pidlItems;
        parentFolder.ParseDisplayName(IntPtr.Zero, IntPtr.Zero, Path.GetFileName(path), ref pchEaten1, out pidlItems, ref attributes);
        itemPidls[index] = pidlItems;
        index++;
      }
      QueryMenuInterfaces();
    }

    /// <summary>
    /// The parent comes from the first element, so the array must not be empty and all files must
    /// share its directory.
    /// </summary>
    public ExplorerMenuProvider(FileInfo[] fileInfos)
    {
      parentFolder = GetShellFolder(fileInfos[0].DirectoryName);
      itemPidls = new IntPtr[fileInfos.Length];
      int index = 0;
      foreach(FileInfo fileInfo in fileInfos)
      {
        uint pchEaten1 = 0;
        int attributes = 0;
        IntPtr pidlItems;
        parentFolder.ParseDisplayName(IntPtr.Zero, IntPtr.Zero, fileInfo.Name, ref pchEaten1, out pidlItems, ref attributes);
        itemPidls[index] = pidlItems;
        index++;
      }
      QueryMenuInterfaces();
    }

    /// <summary>
    /// Uses the first directory's parent; the other directories are parsed by name against it.
    /// </summary>
    public ExplorerMenuProvider(DirectoryInfo[] directoryInfos)
    {
      parentFolder = GetShellFolder(directoryInfos[0].Parent.FullName);
      itemPidls = new IntPtr[directoryInfos.Length];
      int index = 0;
      foreach(DirectoryInfo directoryInfo in directoryInfos)
      {
        uint pchEaten1 = 0;
        int attributes = 0;
        IntPtr pidlItems;
        parentFolder.ParseDisplayName(IntPtr.Zero, IntPtr.Zero, directoryInfo.Name, ref pchEaten1, out pidlItems, ref attributes);
        itemPidls[index] = pidlItems;
        index++;
      }
      QueryMenuInterfaces();
    }

    /// <summary>
    /// Returns an empty list when the menu interfaces were not found or the shell adds no items.
    /// Holding Shift adds extended verbs, as Explorer does.
    /// </summary>
    public List<ExplorerMenuItem> QueryMenu()
    {
      var menuItems = new List<ExplorerMenuItem>();
      if (IsValid)
      {
        menuHandle = NativeMethods.SPCreatePopupMenu();
        // Command IDs are assigned from 1 upward, so InvokeMenuItem subtracts 1 to get the
        // command's offset.
        if (contextMenu.QueryContextMenu(menuHandle, 0, 1, 30000, Constants.CMF_EXPLORE | Constants.CMF_SYNCCASCADEMENU | ((Control.ModifierKeys & Keys.Shift) != 0 ? Constants.CMF_EXTENDEDVERBS : 0)) > 0)
          ExtractMenuItems(menuItems, menuHandle);
      }
      return menuItems;
    }

    /// <summary>
    /// Needs an item taken from QueryMenu on this same instance. For example, ID 5 is sent as verb
    /// offset 4. The current Control and Shift state is passed along.
    /// </summary>
    public void InvokeMenuItem(ExplorerMenuItem menuItem)
    {
      var pCmdInvokeInfo = new NativeStructures.NativeEnumInfo();
      pCmdInvokeInfo.Size = Marshal.SizeOf(typeof (NativeStructures.NativeEnumInfo));
      pCmdInvokeInfo.Verb = (IntPtr) (menuItem.ID - 1);
      pCmdInvokeInfo.Directory = folderPath;
      pCmdInvokeInfo.VerbW = (IntPtr) (menuItem.ID - 1);
      pCmdInvokeInfo.DirectoryW = folderPath;
      pCmdInvokeInfo.Mask = Constants.CMIC_MASK_PTINVOKE | Constants.CMIC_MASK_UNICODE |
        ((Control.ModifierKeys & Keys.Control) != 0 ? Constants.CMIC_MASK_CONTROL_DOWN : 0) |
        ((Control.ModifierKeys & Keys.Shift) != 0 ? Constants.CMIC_MASK_SHIFT_DOWN : 0);
      pCmdInvokeInfo.InvokePoint = new NativeStructures.NativePoint();
      pCmdInvokeInfo.Show = Constants.SW_SHOWNORMAL;
      contextMenu.InvokeCommand(ref pCmdInvokeInfo);
    }

    /// <summary>
    /// Asks the parent folder for a menu object over all item id lists at once, then queries it for
    /// the second interface; if either step yields no pointer, both fields stay null and IsValid
    /// stays false.
    /// </summary>
    private void QueryMenuInterfaces()
    {
      parentFolder.GetUIObjectOf(IntPtr.Zero, (uint) itemPidls.Length, itemPidls, ref contextMenuGuid, IntPtr.Zero, out contextMenuPtr);
      if (contextMenuPtr != IntPtr.Zero)
      {
        Marshal.QueryInterface(contextMenuPtr, ref contextMenu2Guid, out contextMenu2Ptr);
        if (contextMenu2Ptr != IntPtr.Zero)
        {
          contextMenu = (NativeMethods.IShellMenu) Marshal.GetTypedObjectForIUnknown(contextMenuPtr, typeof (NativeMethods.IShellMenu));
          contextMenu2 = (NativeMethods.IShellMenuCallback) Marshal.GetTypedObjectForIUnknown(contextMenu2Ptr, typeof (NativeMethods.IShellMenuCallback));
        }
      }
    }

    /// <summary>
    /// Walks the menu by position and recurses into submenus. Separators are collapsed: the flag
    /// starts true, so leading separators are dropped, and it is set again after each added
    /// separator, so runs of separators become one. A separator after the last valid item is still
    /// kept.
    /// </summary>
    private void ExtractMenuItems(List<ExplorerMenuItem> menuItems, IntPtr menu)
    {
      bool shouldIgnoreSeparator = true;
      // The count is read on every pass.
      for (int i = 0; i < NativeMethods.GetMenuItemCount(menu); i++)
      {
        if (IsSeparator(menu, i))
        {
          if (!shouldIgnoreSeparator)
          {
            shouldIgnoreSeparator = true; //do not allow duplicate separators
            menuItems.Add(new ExplorerMenuItem {Separator = true});
          }
        }
        else
        {
          var menuItem = new ExplorerMenuItem();
          menuItem.ID = NativeMethods.GetCommandIDAtIndex(menu, i);
          var text = new StringBuilder(256);
          NativeMethods.GetMenuStringAtIndex(menu, i, text, text.Capacity, Constants.MF_BYPOSITION);
          // Entries with no text are skipped and do not allow a following separator.
          if (text.Length != 0)
          {
            menuItem.Text = text.ToString();
            var flags = NativeMethods.GetMenuFlagsAtIndex(menu, i, Constants.MF_BYPOSITION);
            menuItem.Enable = (flags & (Constants.MF_GRAYED | Constants.MF_DISABLED)) == 0 && (flags & (Constants.MF_GRAYED | Constants.MF_DISABLED)) == 0;
            bool isChecked = (flags & Constants.MF_CHECKED) != 0;
            // A checked item with its own image is shown with that image rather than a check mark.
            menuItem.Image = GetBitmapFromMenuItem(menu, i, isChecked);
            menuItem.Checked = isChecked && menuItem.Image == null;
            var subMenu = NativeMethods.GetSubMenuAtIndex(menu, i);
            if (subMenu != IntPtr.Zero)
            {
              // The submenu is told it is about to open before its items are read; the last
              // argument packs the position and 1 into one value through MakeInt32Resource.
              contextMenu2.HandleMenuMsg(Constants.WM_INITMENUPOPUP, subMenu, new IntPtr(MakeInt32Resource((ushort) i, 1)));
              if (NativeMethods.GetMenuItemCount(subMenu) > 0)
                ExtractMenuItems(menuItem.SubMenu, subMenu);
              // An item whose submenu yields nothing is dropped and does not reset the separator
              // flag.
              if (menuItem.SubMenu.Count == 0)
                continue; //sub-menu is empty - skip
            }
            shouldIgnoreSeparator = false; //can add separator after a valid item
            menuItems.Add(menuItem);
          }
        }
      }
    }


    /// <summary>
    /// Resolves a path through the desktop folder. The desktop folder and folderPath are kept on
    /// the instance, and the temporary id list and display-name buffer are freed here.
    /// </summary>
    private NativeMethods.IItemFolder GetShellFolder(string path)
    {
      IntPtr pidl;
      NativeMethods.SHGetDesktopFolder(out pidl);
      desktopFolder = (NativeMethods.IItemFolder)Marshal.GetTypedObjectForIUnknown(pidl, typeof(NativeMethods.IItemFolder));
      IntPtr pidlItems;
      uint pchEaten = 0;
      int pdwAttributes = 0;
      desktopFolder.ParseDisplayName(IntPtr.Zero, IntPtr.Zero, path, ref pchEaten, out pidlItems, ref pdwAttributes);
      // MAX_PATH * 2 + 4 gives 524 bytes, enough for a MAX_PATH wide-character string plus four
      // bytes.
      IntPtr pszDis = Marshal.AllocCoTaskMem(Constants.MAX_PATH * 2 + 4);
      Marshal.WriteInt32(pszDis, 0, 0);

      desktopFolder.GetDisplayNameOf(pidlItems, Constants.SHGDN_FORPARSING, pszDis);
      StringBuilder builder = new StringBuilder(Constants.MAX_PATH);
      NativeMethods.StrRetToBuf(pszDis, pidlItems, builder, Constants.MAX_PATH);
      Marshal.FreeCoTaskMem(pszDis);
      pszDis = IntPtr.Zero;

      folderPath = builder.ToString();

      IntPtr folderI;
      desktopFolder.BindToObject(pidlItems, IntPtr.Zero, ref shellFolderGuid, out folderI);
      Marshal.FreeCoTaskMem(pidlItems);
      return (NativeMethods.IItemFolder)Marshal.GetTypedObjectForIUnknown(folderI, typeof(NativeMethods.IItemFolder));
    }

    /// <summary>
    /// Asks only for the item type, so no other fields of the structure are filled.
    /// </summary>
    private bool IsSeparator(IntPtr menu, int pos)
    {
      NativeStructures.NativeStartupInfo menuItemInfo = new NativeStructures.NativeStartupInfo();
      menuItemInfo.Size = Marshal.SizeOf(typeof(NativeStructures.NativeStartupInfo));
      menuItemInfo.Mask = Constants.MIIM_FTYPE;

      NativeMethods.GetMenuItemInfo(menu, pos, true, ref menuItemInfo);
      return (menuItemInfo.Type & Constants.MFT_SEPARATOR) != 0;
    }

    /// <summary>
    /// Counts black corners; three or four black corners give Black, otherwise White. For example,
    /// two black corners give White.
    /// </summary>
    private Color CetBackgroundColor(Bitmap bitmap)
    {
      int edgeCount = 0;
      if (bitmap.GetPixel(0, 0) == Color.Black)
        edgeCount++;
      if (bitmap.GetPixel(bitmap.Width - 1, 0) == Color.Black)
        edgeCount++;
      if (bitmap.GetPixel(0, bitmap.Height - 1) == Color.Black)
        edgeCount++;
      if (bitmap.GetPixel(bitmap.Width - 1, bitmap.Height - 1) == Color.Black)
        edgeCount++;

      return edgeCount > 2 ? Color.Black : Color.White;
    }

    /// <summary>
    /// Returns the item's own bitmap when it is 32 bits per pixel, or otherwise its check-mark
    /// bitmap for the given state centered on 16 by 16, or null.
    /// </summary>
    private Image GetBitmapFromMenuItem(IntPtr menu, int pos, bool isChecked)
    {
      NativeStructures.NativeStartupInfo menuItemInfo = new NativeStructures.NativeStartupInfo();
      menuItemInfo.Size = Marshal.SizeOf(typeof(NativeStructures.NativeStartupInfo));
      menuItemInfo.Mask = Constants.MIIM_BITMAP;

      NativeMethods.GetMenuItemInfo(menu, pos, true, ref menuItemInfo);
      // Zero and -1 both mean no bitmap of its own here, so both fall through to the check-mark
      // branch.
      if (menuItemInfo.ItemBitmap != IntPtr.Zero && menuItemInfo.ItemBitmap.ToInt32() != -1)
      {
        var info = new NativeStructures.NativeKeyState();
        NativeMethods.GetObject(menuItemInfo.ItemBitmap, Marshal.SizeOf<NativeStructures.NativeKeyState>(info), ref info);

        if (info.BitsPixel == 32 && info.Bits != IntPtr.Zero)
        {
          var bitmap = new Bitmap(info.Width, info.Height, PixelFormat.Format32bppPArgb);
          var data = bitmap.LockBits(new Rectangle(Point.Empty, bitmap.Size), ImageLockMode.ReadWrite, PixelFormat.Format32bppPArgb);
          try
          {
            if (data.Scan0 == IntPtr.Zero)
              return null;
            // Copies Stride times Height bytes, so the source bitmap must hold at least that many
            // bytes in the same row layout.
            int length = Math.Abs(data.Stride) * bitmap.Height;
            byte[] buffer = new byte[length];
            Marshal.Copy(info.Bits, buffer, 0, length);
            Marshal.Copy(buffer, 0, data.Scan0, length);
          }
          finally
          {
            bitmap.UnlockBits(data);
          }
          // This turn-and-flip equals a vertical flip, reversing the order of the copied rows.
          bitmap.RotateFlip(RotateFlipType.Rotate180FlipX);
          return bitmap;
        }
      }
      else
      {
        menuItemInfo = new NativeStructures.NativeStartupInfo();
        menuItemInfo.Size = Marshal.SizeOf(typeof(NativeStructures.NativeStartupInfo));
        menuItemInfo.Mask = Constants.MIIM_CHECKMARKS;

        NativeMethods.GetMenuItemInfo(menu, pos, true, ref menuItemInfo);
        Bitmap checkedBitmap = null;
        if (isChecked && menuItemInfo.CheckedBitmap != IntPtr.Zero)
          checkedBitmap = Image.FromHbitmap(menuItemInfo.CheckedBitmap);
        else if (!isChecked && menuItemInfo.UncheckedBitmap != IntPtr.Zero)
          checkedBitmap = Image.FromHbitmap(menuItemInfo.UncheckedBitmap);
        if (checkedBitmap != null)
        {
          Color checkBoxBackgroundColor = CetBackgroundColor(checkedBitmap);
          var bitmap = new Bitmap(16, 16);
          using(Graphics g = Graphics.FromImage(bitmap))
          {
            g.Clear(checkBoxBackgroundColor);
            // Centers the check mark; a 13 by 13 mark is drawn at (1, 1), because (16 - 13) / 2 is
            // 1.
            g.DrawImageUnscaled(checkedBitmap, (bitmap.Width - checkedBitmap.Width)/2, (bitmap.Height - checkedBitmap.Height)/2);
          }
          // The fill color chosen by CetBackgroundColor becomes transparent, so only the mark
          // itself stays visible.
          bitmap.MakeTransparent(checkBoxBackgroundColor);
          return bitmap;
        }
      }
      return null;
    }

    /// <summary>
    /// Puts x in the low 16 bits and y in the high 16 bits; x = 3 and y = 1 give 0x00010003, which
    /// is 65539.
    /// </summary>
    private int MakeInt32Resource(ushort x, ushort y)
    {
      return x | (y << 16); 
    }

    /// <summary>
    /// Not safe to call twice. References that were never obtained are skipped.
    /// </summary>
    public void Dispose()
    {
      // Destroys the popup menu built by QueryMenu; the native menu is gone after this.
      NativeMethods.SPDestroyPopupMenu(menuHandle);
      menuHandle = IntPtr.Zero;

      // Both the raw pointers and the wrapped objects are released, since each holds its own
      // reference.
      if (contextMenuPtr != IntPtr.Zero)
        Marshal.Release(contextMenuPtr);
      if (contextMenu2Ptr != IntPtr.Zero)
        Marshal.Release(contextMenu2Ptr);

      if (contextMenu != null)
        Marshal.ReleaseComObject(contextMenu);
      contextMenu = null;

      if (contextMenu2 != null)
        Marshal.ReleaseComObject(contextMenu2);
      contextMenu2 = null;

      if (desktopFolder != null)
        Marshal.ReleaseComObject(desktopFolder);
      desktopFolder = null;

      if (parentFolder != null)
        Marshal.ReleaseComObject(parentFolder);
      parentFolder = null;

      for (int i = 0; i < itemPidls.Length; i++)
      {
        if (itemPidls[i] != IntPtr.Zero)
        {
          Marshal.FreeCoTaskMem(itemPidls[i]);
          itemPidls[i] = IntPtr.Zero;
        }
      }
    }
  }
}
