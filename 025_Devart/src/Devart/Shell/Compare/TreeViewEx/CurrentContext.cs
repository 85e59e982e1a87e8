namespace Devart.Shell.Compare.TreeViewEx
{
  using System;
  using System.Collections.Generic;

  /// <summary>
  /// Stores the State of the TreeViewEx
  /// </summary>
  public struct CurrentContext
  {
    /// <summary>
    /// Gets or sets the CollapsedOrExpandedItems.
    /// </summary>
    /// <value>The collapsed or expanded items.</value>
    public Dictionary<string, object> CollapsedOrExpandedItems
    {
      get
      {
        return this.collapsedOrExpandedItems;
      }

      set
      {
        // Keeps the caller's dictionary reference rather than a copy, so later changes to that
        // dictionary show in this context.
        this.collapsedOrExpandedItems = value;
      }
    }

    /// <summary>
    /// Gets or sets the SelectedItems.
    /// </summary>
    /// <value>The selected items.</value>
    public Dictionary<string, object> SelectedItems
    {
      get
      {
        return this.selectedItems;
      }

      set
      {
        // As with CollapsedOrExpandedItems, the given dictionary is kept by reference.
        this.selectedItems = value;
      }
    }

    /// <summary>
    /// Gets or sets the FocusedItem.
    /// </summary>
    /// <value>The focused item.</value>
    public string FocusedItem
    {
      get
      {
        return this.focusedItem;
      }

      set
      {
        this.focusedItem = value;
      }
    }

    /// <summary>
    /// Gets or sets the scroll position.
    /// </summary>
    /// <value>The scroll position.</value>
    public int ScrollPosition
    {
      get
      {
        return this.scrollPosition;
      }

      set
      {
        this.scrollPosition = value;
      }
    }

    /// <summary>
    /// Gets or sets the is base node expanded flag.
    /// </summary>
    /// <value>The is base node expanded flag.</value>
    public bool IsExpandedBaseNode
    {
      get
      {
        return this.isExpandedBaseNode;
      }

      set
      {
        this.isExpandedBaseNode = value;
      }
    }

    /// <summary>
    /// Gets or sets the save options.
    /// </summary>
    /// <value>The save options.</value>
    public SaveOptionsEnum Options
    {
      get
      {
        return this.options;
      }

      set
      {
        this.options = value;
      }
    }

    /// <summary>
    /// Gets a new empty intialized state.
    /// </summary>
    /// <value>The empty.</value>
    public static CurrentContext Empty
    {
      get
      {
        // Built fresh on every read, so each caller gets its own dictionaries. A
        // default(CurrentContext) instead leaves both dictionaries and FocusedItem null, so start
        // from Empty when non-null values are needed.
        return new CurrentContext()
        {
          CollapsedOrExpandedItems = new Dictionary<string, object>(), 
          SelectedItems = new Dictionary<string, object>(), 
          FocusedItem = string.Empty,
          ScrollPosition = 0,
          Options = SaveOptionsEnum.None,
          IsExpandedBaseNode = false
        };
      }
    }

    /// <summary>
    /// Save options for the current context.
    /// </summary>
    [Flags]
    public enum SaveOptionsEnum
    {
      /// <summary>
      /// By default there are no options.
      /// </summary>
      None         =  0,

      /// <summary>
      /// The ExpandedItems parameter value will be saved and
      /// restored in the current context.
      /// </summary>
      ExpandedItems = 1,

      /// <summary>
      /// The CollapsedItems parameter value will be saved
      /// and restored in the current context.
      /// </summary>
      CollapsedItems = 2,

      /// <summary>
      /// The SelectedItems parameter value will be saved and
      /// restored in the current context.
      /// </summary>
      SelectedItems = 4,

      /// <summary>
      /// Indicates whether the FocusedItems will be saved and
      /// restored in the current context.
      /// </summary>
      FocusedItems = 8, 

      /// <summary>
      /// Indicates whether the ScrollPosition will be saved and
      /// restored in the current context.
      /// </summary>
      ScrollPosition = 16  
    }

    /// <summary>
    /// Copying this struct copies only these references, so copies share the same dictionaries and
    /// an entry added through one copy is seen by all.
    /// </summary>
    private Dictionary<string, object> collapsedOrExpandedItems;
    private Dictionary<string, object> selectedItems;
    private string focusedItem;
    private int scrollPosition;
    /// <summary>
    /// The flags are powers of two and combine, e.g. ExpandedItems | SelectedItems = 5; None (0)
    /// selects nothing.
    /// </summary>
    private SaveOptionsEnum options;
    private bool isExpandedBaseNode;
  }
}
