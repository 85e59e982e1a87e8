using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Devart.IoC;

namespace Devart.Shell.Compare
{
  /// <summary>
  /// The tool's own context menu: item descriptions plus one image strip that ImageIndex values
  /// point into.
  /// </summary>
  public sealed class ContextMenuInfo
  {
    /// <exclude />
    private readonly ICollection<ContextMenuItemInfo> items;
    /// <exclude />
    private readonly Image stripImages;

    public ContextMenuInfo(Image stripImages)
      : this(stripImages, new List<ContextMenuItemInfo>())
    {
    }

    public ContextMenuInfo(Image stripImages, ICollection<ContextMenuItemInfo> items)
    {
      this.stripImages = stripImages;
      this.items = items;
    }

    public ICollection<ContextMenuItemInfo> Items
    {
      get { return items; }
    }

    public Image StripImages
    {
      get { return stripImages; }
    }
  }

  /// <summary>
  /// Base for menu entries. ImageIndex -1 means no image.
  /// </summary>
  public abstract class ContextMenuItemInfo
  {
    public ContextMenuItemInfo(string name)
      : this(name, -1)
    {
    }

    /// <exclude />
    private string itemName = string.Empty;
    /// <exclude />
    private int itemImageIndex = -1;

    public ContextMenuItemInfo(string name, int imageIndex)
    {
      itemName = name;
      itemImageIndex = imageIndex;
    }

    public string Name
    {
      get { return itemName; }
      set { itemName = value; }
    }

    public int ImageIndex
    {
      get { return itemImageIndex; }
      set { itemImageIndex = value; }
    }
  }

  /// <summary>
  /// Entry that opens the Explorer shell menu for ItemPaths. The ampersand makes X the access key.
  /// </summary>
  public sealed class ExplorerContextMenuItemInfo : ContextMenuItemInfo
  {
    /// <exclude />
    private List<string> itemPaths;

    public List<string> ItemPaths
    {
      get { return itemPaths; }
      private set { itemPaths = value; }
    }

    public ExplorerContextMenuItemInfo(List<string> itemPaths)
      : base("E&xplorer")
    {
      ItemPaths = itemPaths;
    }
  }

  /// <summary>
  /// An empty name marks a separator; it carries no action.
  /// </summary>
  public sealed class SeparatorContextMenuItemInfo : ContextMenuItemInfo
  {
    public SeparatorContextMenuItemInfo()
      : base(string.Empty)
    {
    }
  }

  public class ActionContextMenuItemInfo : ContextMenuItemInfo
  {
    /// <exclude />
    private IAction action;
    /// <exclude />
    private object[] args;

    /// <summary>
    /// Initializes a new instance of the ActionContextMenuItemInfo. 
    /// </summary>
    /// <param name="name">Represents name to be displayed in the Menu</param>
    /// <param name="action"> Represents the action to be invoked when the corresponding menu item is clicked</param>
    public ActionContextMenuItemInfo(string name, IAction action)
      : this(name, -1, action, null)
    {
    }

    /// <summary>
    /// Initializes a new instance of the ActionContextMenuItemInfo. 
    /// </summary>
    /// <param name="name"> Represents name to be displayed in the Menu</param>
    /// <param name="action"> Represents the action to be invoked when the corresponding menu item is clicked</param>
    /// <param name="args"> Represents args to invoke</param>
    public ActionContextMenuItemInfo(string name, IAction action, params object[] args)
      : this(name, -1, action, args)
    {
    }

    /// <summary>
    /// Initializes a new instance of the ActionContextMenuItemInfo. 
    /// </summary>
    /// <param name="name"> Represents name to be displayed in the Menu</param>
    /// <param name="imageIndex">Image Index to display</param>
    /// <param name="action"> Represents the action to be invoked when the corresponding menu item is clicked</param>
    public ActionContextMenuItemInfo(string name, int imageIndex, IAction action)
      : this(name, imageIndex, action, null)
    {
    }

    /// <summary>
    /// Initializes a new instance of the ActionContextMenuItemInfo. 
    /// </summary>
    /// <param name="name"> Represents name to be displayed in the Menu</param>
    /// <param name="imageIndex">Image Index to display</param>
    /// <param name="action"> Represents the action to be invoked when the corresponding menu item is clicked</param>
    /// <param name="args">Represents args to be passed an action invoke</param>
    public ActionContextMenuItemInfo(string name, int imageIndex, IAction action, params object[] args)
      : base(name, imageIndex)
    {
      this.action = action;
      this.args = args;
    }

    public IAction Action
    {
      get { return action; }
      set { action = value; }
    }

    public object[] Args
    {
      get { return args; }
      set { args = value; }
    }

    /// <summary>
    /// Throws NullReferenceException if Action is null.
    /// </summary>
    public virtual bool Enabled
    {
      get { return action.Enabled; }
    }
  }

  /// <summary>
  /// Holds child entries for a cascading sub-menu. The list is fixed, and callers add to Items.
  /// </summary>
  public sealed class ParentContextMenuItemInfo : ContextMenuItemInfo
  {
    public ParentContextMenuItemInfo(string name) : this(name, -1)
    {
    }

    /// <exclude />
    private readonly List<ContextMenuItemInfo> items = new List<ContextMenuItemInfo>();
    public ParentContextMenuItemInfo(string name, int imageIndex)
      : base(name, imageIndex)
    {
    }

    public ICollection<ContextMenuItemInfo> Items
    {
      get { return items; }
    }
  }

  public sealed class CustomActionContextMenuItemInfo : ContextMenuItemInfo
  {
    /// <exclude />
    private bool enabledState;
    /// <exclude />
    private bool checkedState;
    /// <exclude />
    private MethodInvoker invokeMethod;

    public CustomActionContextMenuItemInfo(string name, MethodInvoker invokeMethod)
      : this(name, -1, true, false, invokeMethod)
    {
    }

    public CustomActionContextMenuItemInfo(string name, bool enabledState, bool checkedState, MethodInvoker invokeMethod)
      : this(name, -1, enabledState, checkedState, invokeMethod)
    {
    }

    public CustomActionContextMenuItemInfo(string name, int imageIndex, bool enabledState, bool checkedState, MethodInvoker invokeMethod)
      : base(name, imageIndex)
    {
      this.enabledState = enabledState;
      this.checkedState = checkedState;
      this.invokeMethod = invokeMethod;
    }

    public bool EnabledState
    {
      get { return enabledState; }
      set { enabledState = value; }
    }

    public bool CheckedState
    {
      get { return checkedState; }
      set { checkedState = value; }
    }

    public MethodInvoker InvokeMethod
    {
      get { return invokeMethod; }
      set { invokeMethod = value; }
    }
  }

  /// <summary>
  /// Lets a handler set Handled so the default failure handling is skipped.
  /// </summary>
  public class OperationFailedEventArgs : System.EventArgs
  {
    /// <exclude />
    private System.Exception exception;

    /// <exclude />
    private bool handled;

    public OperationFailedEventArgs(System.Exception exception)
    {
      this.exception = exception;
      handled = false;
    }

    public System.Exception Exception
    {
      get { return exception; }
    }

    public bool Handled
    {
      get { return handled; }
      set { handled = value; }
    }
  }
}
