/*
 * A path entry box with an optional browse button lets the user pick a file or folder for
 * comparison. The chosen path is handed to the PathChoosing delegate given to the constructor. In
 * browsable mode an auto-suggesting combo box fills its drop-down from PathHistoryStore and opens
 * file or folder dialogs. It applies a path on Enter, on a drop-down selection or after a dialog.
 * Otherwise a read-only text box only displays the path. Focus changes drive IsActive, which swaps
 * the displayed Title for InitialPath and, when Parameters.UseHook is set, installs a thread
 * keyboard hook. The hook forwards editing keys straight to the inner control.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;

using Devart.IoC;
using Devart.Common;
using Interop;

namespace Devart.Shell.Compare
{
  /// <summary>
  /// The displayed text lives in the inner control: Title is shown when set, otherwise InitialPath,
  /// and CurrentPath reads the control's trimmed text back.
  /// </summary>
  public class BrowseControl : FixedControl
  {
    /// <summary>
    /// Joined with "|" into one OpenFileDialog filter, so each entry's 1-based position is the
    /// FilterIndex value stored in fileExtensionIndex.
    /// </summary>
    public static readonly string[] FileExtensions = new string[]
    {
      "CSharp Files (*.cs)|*.cs",
      "VBasic Files (*.vb)|*.vb",
      "C++ Files (*.c;*.h;*.cpp;*.asm;*.inc;*.idl;*.tli;*.tlh)|*.c;*.h;*.cpp;*.asm;*.inc;*.idl;*.tli;*.tlh",
      "Web Files (*.aspx;*.asax;*.svc;*.asmx;*.ascx;*.master;*.html;*.htm;*.css)|*.aspx;*.asax;*.svc;*.asmx;*.ascx;*.master;*.html;*.htm;*.css",
      "Xml Files (*.xml)|*.xml",
      "XAML Files (*.xaml;*.xoml)|*.xaml;*.xoml",
      "Javascript Files (*.js)|*.js",
      "SQL Script Files (*.sql)|*.sql",
      "Resource Files (*.resx;*.rc;*.res;*.resources;*.rct)|*.resx;*.rc;*.res;*.resources;*.rct",
      "Project Files (*.csproj;*.vbproj)|*.csproj;*.vbproj",
      "Solution Files (*.sln)|*.sln",
      "Config Files (*.config)|*.config",
      "Text Files (*.txt)|*.txt",
      "All Files (*.*)|*.*"
    };
    /// <summary>
    /// Shared by every instance; successful dialogs overwrite it, and GetCurrentDirectory falls
    /// back to it when the current text yields no directory.
    /// </summary>
    private static string initialDir = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
    /// <summary>
    /// FilterIndex is 1-based and FileExtensions has 14 entries, so 14 starts the first dialog on
    /// "All Files (*.*)"; later dialogs start on the user's last choice for all instances.
    /// </summary>
    private static int fileExtensionIndex = 14;
    private static readonly Font buttonFont = new Font("Microsoft Sans Serif", 8F);

    /// <summary>
    /// Construction options; UseHook decides whether gaining and losing focus installs and removes
    /// the shared KeyboardHook.
    /// </summary>
    public class Parameters
    {
      public static readonly Parameters Default = new Parameters(false);

      public Parameters(bool useHook)
      {
        UseHook = useHook;
      }

      public bool UseHook { get; private set; }
    }

    /// <summary>
    /// Raised from the IsActive setter each time the inner control gains focus while the control
    /// was inactive.
    /// </summary>
    public event EventHandler Activated;
    /// <summary>
    /// Raised by HandleException; a subscriber must set Handled, or the exception is thrown again
    /// to the caller.
    /// </summary>
    public event OperationFailedHandler OperationFailed;
    public event TabEventHandler TabPressed;

    private readonly IocServiceProvider serviceProvider;
    /// <summary>
    /// Docked left on this control, beside the bordered edit area, and exposed to callers through
    /// NotificationPanel.
    /// </summary>
    private FixedPanel notificationPanel;
    private FixedPanel panelEdit;
    private HintablePictureBox pictureMark;
    private BrowseControlMode mode;
    private Parameters parameters;
    private PathChoosing pathChoosing;
    private Control control;
    private FocuslessButton browseButton;
    private ToolTip toolTip;
    /// <summary>
    /// Backs the Title property, not the text in the box.
    /// </summary>
    private string currentPath;
    private string initialPath;
    private bool browsable;
    private bool isActive;
    /// <summary>
    /// Set by Enter in OnKeyDown while auto-suggest is enabled, so that the matching OnKeyUp does
    /// not apply the path a second time.
    /// </summary>
    private bool skipValidation;
    /// <summary>
    /// Set when a list item is selected and consumed by HandleSelectedIndexChanged, which applies
    /// the path only while this is true.
    /// </summary>
    private bool selectedFromDropDownList;
    private Pen borderPen;
    private int unitIndex;

    public BrowseControl(IocServiceProvider serviceProvider, BrowseControlMode mode, int unitIndex, bool browsable, PathChoosing pathChoosingHandler)
      : this(serviceProvider, mode, unitIndex, browsable, pathChoosingHandler, Parameters.Default)
    {
    }

    /// <summary>
    /// The serviceProvider argument is stored without a null check. Later it is used for color
    /// lookups in InitializeComponent and Dispose. mode and browsable must be set before
    /// InitializeComponent, because they choose the inner control and the dialog type.
    /// </summary>
    public BrowseControl(IocServiceProvider serviceProvider, BrowseControlMode mode, int unitIndex, bool browsable, PathChoosing pathChoosingHandler, Parameters parameters)
    {
      this.serviceProvider = serviceProvider;
      if (pathChoosingHandler == null)
      {
        throw new ArgumentNullException("pathChoosingHandler");
      }
      if (parameters == null)
      {
        throw new ArgumentNullException("parameters");
      }
      this.mode = mode;
      this.UnitIndex = unitIndex;
      this.browsable = browsable;
      this.pathChoosing = pathChoosingHandler;
      this.parameters = parameters;

      this.InitializeComponent();
    }

    public Panel NotificationPanel
    {
      get
      {
        return this.notificationPanel;
      }
    }

    public HintablePictureBox MarkingPicture
    {
      get
      {
        return this.pictureMark;
      }
    }

    /// <summary>
    /// True only when the trimmed text differs from both InitialPath and Title. For example, with
    /// InitialPath "a.cs", Title "Left" and text "b.cs" the result is true. Text "Left" gives
    /// false.
    /// </summary>
    public bool IsChanged
    {
      get
      {
        return this.CurrentPath != this.InitialPath && this.CurrentPath != this.Title;
      }
    }

    public string CurrentPath
    {
      get
      {
        // A null Text reads as empty, and surrounding spaces are always trimmed; the setter stores
        // the value untouched.
        return (this.control.Text != null ? this.control.Text : string.Empty).Trim();
      }
      set
      {
        this.control.Text = value;
      }
    }

    public string InitialPath
    {
      get
      {
        return this.initialPath;
      }
      // Assigning refreshes the box, so a new InitialPath is shown at once unless a non-empty
      // Title takes precedence.
      set
      {
        this.initialPath = value;
        this.UpdateCurrentPath();
      }
    }

    public string Title
    {
      get
      {
        return this.currentPath;
      }
      // Assigning refreshes the box through UpdateCurrentPath; a non-empty Title replaces whatever
      // text was shown.
      set
      {
        this.currentPath = value;
        this.UpdateCurrentPath();
      }
    }

    public bool IsActive
    {
      get
      {
        return this.isActive;
      }

      // Driven only by focus events on the inner control. The equality check means repeated focus
      // messages do not reinstall the hook or raise Activated twice.
      private set
      {
        if (this.isActive != value)
        {
          if (value)
          {
            // Activating
            if (!string.IsNullOrEmpty(this.Title) && this.CurrentPath == this.Title)
            {
              this.CurrentPath = this.InitialPath;
            }
            InstallHook();
            if (this.Activated != null)
            {
              this.Activated(this, EventArgs.Empty);
            }
          }
          else
          {
            // Deactivating
            if (string.IsNullOrEmpty(this.CurrentPath) || this.CurrentPath == this.InitialPath)
            {
              this.UpdateCurrentPath();
            }
            ReleaseHook();
          }
          this.isActive = value;
        }
      }
    }

    public int UnitIndex
    {
      get
      {
        return unitIndex;
      }

      set
      {
        unitIndex = value;
      }
    }

    public void SetupTooltip()
    {
      SetupTooltip(string.Empty);
    }

    /// <summary>
    /// Any earlier tooltip is disposed first, so repeated calls leave one tooltip. Read-only text
    /// boxes get none, because Enter does nothing there.
    /// </summary>
    public void SetupTooltip(string additionalMessage)
    {
      if (this.toolTip != null)
      {
        this.toolTip.Dispose();
        this.toolTip = null;
      }
      if (this.control is ComboBox)
      {
        this.toolTip = new ToolTip();
        this.toolTip.AutomaticDelay = 1000;
        this.toolTip.AutoPopDelay = 10000;
        this.toolTip.InitialDelay = 1000;
        this.toolTip.ReshowDelay = 20;
        string message = "Press Enter to apply new file path.";
        if (!string.IsNullOrEmpty(additionalMessage))
        {
          message += Environment.NewLine + additionalMessage;
        }
        this.toolTip.SetToolTip(this.control, message);
      }
    }

    /// <summary>
    /// Focusing the inner control fires OnControlGotFocus, which sets IsActive and may install the
    /// keyboard hook.
    /// </summary>
    public void Activate()
    {
      this.control.Focus();
    }

    /// <summary>
    /// The path from a dialog is handed to the PathChoosing delegate directly, without the deferred
    /// call used for keyboard and list input. A cancelled dialog or an empty result changes
    /// nothing.
    /// </summary>
    public void OpenDialog()
    {
      string result = null;
      switch (this.mode)
      {
        case BrowseControlMode.BrowseFiles:
          result = OpenFileDialog();
          break;
        case BrowseControlMode.BrowseFolders:
          result = OpenFolderDialog();
          break;
      }
      if (!string.IsNullOrEmpty(result))
      {
        ChangeCurrentPath(result, false);
      }
    }

    /// <summary>
    /// Messages numbered 0x0007 are not passed to the base class, so the outer control does not
    /// process them; focus is meant to reach the inner control through Activate.
    /// </summary>
    protected override void WndProc(ref Message m)
    {
      // WM_SETFOCUS
      if (m.Msg != 0x0007)
      {
        base.WndProc(ref m);
      }
    }

    /// <summary>
    /// Unsubscribes from ColorProvider.Changed, drops the tooltip and picture, and releases the
    /// hook if UseHook is set. ReleaseHook uninstalls the single shared hook even if another
    /// control installed it.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      base.Dispose(disposing);
      WatchForColorChange(false);
      if (this.toolTip != null)
      {
        this.toolTip.Dispose();
        this.toolTip = null;
      }
      this.pictureMark.Image = null;
      ReleaseHook();
    }

    private void LoadTextAndPictures()
    {
    }

    /// <summary>
    /// The control is built from nested parts. A double-buffered outer panel paints the border.
    /// panelEdit inside it holds the mark picture, the inner control and the optional "..." button.
    /// notificationPanel is docked left on this control. Colors are applied last, and the final
    /// ArrangeControls call lays out the children before ResumeLayout.
    /// </summary>
    private void InitializeComponent()
    {
      this.SuspendLayout();
      this.Dock = DockStyle.Fill;
      this.Padding = new Padding(1);

      Panel b = new BufferedPanel();
      b.Dock = DockStyle.Fill;
      b.Padding = new Padding(1, 4, 1, 2);
      b.Parent = this;
      b.Paint += new PaintEventHandler(this.OnBorderPanelPaint);

      this.panelEdit = new FixedPanel();
      this.panelEdit.BorderStyle = BorderStyle.None;
      this.panelEdit.Dock = DockStyle.Fill;
      this.panelEdit.Parent = b;
      this.panelEdit.SizeChanged += new System.EventHandler(this.OnPanelEditSizeChanged);

      this.notificationPanel = new FixedPanel();
      this.notificationPanel.AutoSize = true;
      this.notificationPanel.Size = Size;
      this.notificationPanel.Dock = DockStyle.Left;
      this.notificationPanel.Parent = this;

      this.pictureMark = new HintablePictureBox();
      this.pictureMark.Location = new Point(0, -2);
      this.pictureMark.SizeMode = PictureBoxSizeMode.CenterImage;
      this.pictureMark.Visible = false;

      if (browsable)
      {
        this.panelEdit.BackColor = SystemColors.Window;

        this.browseButton = new FocuslessButton();
        this.browseButton.BackColor = SystemColors.Window;
        this.browseButton.Text = "...";
        this.browseButton.Font = buttonFont;
        this.browseButton.MouseClick += new EventHandler(this.OnBrowseButtonClick);
        this.browseButton.MouseEnter += new EventHandler(this.OnBrowseButtonMouseEnter);
        this.browseButton.MouseLeave += new EventHandler(this.OnBrowseButtonMouseLeave);

        AutoSuggestComboBox comboBoxControl = new AutoSuggestComboBox(this);
        comboBoxControl.FlatStyle = FlatStyle.System;
        comboBoxControl.MaxDropDownItems = 26;
        comboBoxControl.DropDownStyle = ComboBoxStyle.DropDown;
        comboBoxControl.AllowDrop = true;
        comboBoxControl.DragEnter += new DragEventHandler(this.OnDragEnter);
        comboBoxControl.DragDrop += new DragEventHandler(this.OnDragDrop);
        comboBoxControl.KeyUp += new KeyEventHandler(this.OnKeyUp);
        comboBoxControl.KeyDown += new KeyEventHandler(this.OnKeyDown);
        comboBoxControl.DropDown += new EventHandler(this.OnItemDropDown);
        comboBoxControl.DropDownClosed += new EventHandler(this.OnItemDropDownClosed);
        comboBoxControl.SelectedIndexChanged += new EventHandler(this.OnSelectedIndexChanged);
        this.control = comboBoxControl;
      }
      else
      {
        this.panelEdit.BackColor = SystemColors.Control;

        FocusSelectTextBox textBoxControl = new FocusSelectTextBox(this);
        textBoxControl.Height += 3;
        textBoxControl.TextAlign = HorizontalAlignment.Left;
        textBoxControl.ReadOnly = true;
        textBoxControl.HideSelection = false;
        this.control = textBoxControl;
      }

      this.control.GotFocus += new EventHandler(this.OnControlGotFocus);
      this.control.LostFocus += new EventHandler(this.OnControlLostFocus);

      this.Size = new System.Drawing.Size(100, this.control.Height + 2);

      this.pictureMark.Parent = this.panelEdit;
      this.control.Parent = this.panelEdit;
      if (this.browseButton != null)
      {
        this.browseButton.Parent = this.panelEdit;
      }

      this.borderPen = SystemPens.ControlDark;

      WatchForColorChange(true);
      this.ApplyColorScheme();

      this.OnPanelEditSizeChanged(null, null);

      this.ResumeLayout(true);
    }

    /// <summary>
    /// The background is cleared first because BufferedPanel is opaque and does not erase itself.
    /// The border is drawn one pixel outside panelEdit, inside the outer panel's padding.
    /// </summary>
    private void OnBorderPanelPaint(object sender, PaintEventArgs e)
    {
      e.Graphics.Clear(this.BackColor); // Clear paint of background
      e.Graphics.DrawRectangle(this.borderPen, this.panelEdit.Left - 1, this.panelEdit.Top - 1, this.panelEdit.Width + 1, this.panelEdit.Height + 1);
    }

    private void OnPanelEditSizeChanged(object sender, EventArgs e)
    {
      ArrangeControls();
    }

    /// <summary>
    /// For example, panelEdit is 200×20, the combo box is used and no mark is shown. The control
    /// goes to x = 0 - 0 - 1 = -1 with width 200 - 20 - (-1) + 0 + 1 = 182. The button then starts
    /// at -1 + 182 - 5 = 176 and is 29×28, overlapping the combo's own arrow.
    /// </summary>
    private void ArrangeControls()
    {
      int markWidth = 0;
      if (this.pictureMark.Visible)
      {
        // A visible mark needs an image here. The expression equals the image width plus one, so a
        // 16-pixel icon reserves 17 pixels.
        markWidth = this.pictureMark.Image.Width * 16 / 16 + 1;
        this.pictureMark.Size = new System.Drawing.Size(markWidth, this.panelEdit.Height + 4);
      }

      // The read-only text box is shifted two more pixels left and made two pixels wider than the
      // combo box.
      int textBoxTruncation = (this.control is TextBox) ? 2 : 0;
      this.control.Location = new System.Drawing.Point(markWidth - textBoxTruncation - 1, -2);
      this.control.Size = new System.Drawing.Size(this.panelEdit.Width - (this.browseButton != null ? this.panelEdit.Height : 0) - this.control.Left + textBoxTruncation + 1, this.panelEdit.Height + 2);
      if (this.browseButton != null)
      {
        this.browseButton.Location = new System.Drawing.Point(this.control.Left + this.control.Width - 5, -4);
        this.browseButton.Size = new System.Drawing.Size(this.panelEdit.Height + 9, this.panelEdit.Height + 8);
      }
    }

    /// <summary>
    /// Called with true during construction and false in Dispose. Without a resolvable
    /// ColorProvider neither call does anything.
    /// </summary>
    private void WatchForColorChange(bool watch)
    {
      if (this.serviceProvider.CanResolve(typeof(ColorProvider)))
      {
        ColorProvider cp = this.serviceProvider.Resolve<ColorProvider>();
        if (watch)
        {
          cp.Changed += new EventHandler(this.OnColorProviderChanged);
        }
        else
        {
          cp.Changed -= new EventHandler(this.OnColorProviderChanged);
        }
      }
    }

    /// <summary>
    /// Without a ColorProvider the system colors set in InitializeComponent stay, and borderPen
    /// remains SystemPens.ControlDark.
    /// </summary>
    private void ApplyColorScheme()
    {
      this.LoadTextAndPictures();
      if (this.serviceProvider.CanResolve(typeof(ColorProvider)))
      {
        ColorProvider cp = this.serviceProvider.Resolve<ColorProvider>();
        this.pictureMark.BackColor = cp.GetColor(ColorIndex.EditorBackground);
        this.borderPen = cp.GetPen(ColorIndex.ControlBorder);
        this.BackColor = cp.GetColor(ColorIndex.MainBackground);
        this.control.BackColor = cp.GetColor(ColorIndex.EditorBackground);
        this.control.ForeColor = cp.GetColor(ColorIndex.EditorForeground);
        this.Invalidate();
      }
    }

    private void OnColorProviderChanged(object sender, EventArgs e)
    {
      this.ApplyColorScheme();
    }

    /// <summary>
    /// The dialog opens at GetCurrentDirectory with the shared filter index. On OK it saves the
    /// chosen file's folder and the filter index for later dialogs and returns the full file name.
    /// Any other result returns null.
    /// </summary>
    private string OpenFileDialog()
    {
      int filterIndex = BrowseControl.fileExtensionIndex;

      using (OpenFileDialog dialog = new OpenFileDialog())
      {
        dialog.InitialDirectory = GetCurrentDirectory();
        dialog.Title = "Open File";
        dialog.Filter = string.Join("|", FileExtensions);
        dialog.FilterIndex = filterIndex;

        DialogResult result = dialog.ShowDialog();
        if (result == DialogResult.OK)
        {
          string path = Path.GetDirectoryName(dialog.FileName);
          if (!string.IsNullOrEmpty(path))
          {
            initialDir = path;
          }
          BrowseControl.fileExtensionIndex = dialog.FilterIndex;
          return dialog.FileName;
        }
      }
      return null;
    }

    /// <summary>
    /// On OK the selected folder becomes the shared starting folder and is returned, even if it is
    /// empty; OpenDialog then ignores an empty result.
    /// </summary>
    private string OpenFolderDialog()
    {
      using (FolderBrowserDialog dialog = new FolderBrowserDialog())
      {
        dialog.SelectedPath = GetCurrentDirectory();
        dialog.Description = "Select folder for comparison";

        DialogResult result = dialog.ShowDialog();
        if (result == DialogResult.OK)
        {
          if (!string.IsNullOrEmpty(dialog.SelectedPath))
          {
            initialDir = dialog.SelectedPath;
          }
          return dialog.SelectedPath;
        }
      }
      return null;
    }

    private void OnBrowseButtonClick(object sender, EventArgs e)
    {
      this.OpenDialog();
    }

    private void OnBrowseButtonMouseLeave(object sender, EventArgs e)
    {
    }

    private void OnBrowseButtonMouseEnter(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Only the first dropped file is copied into the text and the box is focused; nothing is
    /// applied until the user confirms, for example with Enter.
    /// </summary>
    private void OnDragDrop(object sender, DragEventArgs e)
    {
      AutoSuggestComboBox cb = sender as AutoSuggestComboBox;
      DataObject data = e.Data as DataObject;
      if (cb != null && data != null && data.ContainsFileDropList() && data.GetFileDropList().Count > 0)
      {
        cb.Text = data.GetFileDropList()[0];
        this.Activate();
      }
    }

    /// <summary>
    /// The copy cursor appears only for exactly one dropped file; several files or non-file data
    /// are refused.
    /// </summary>
    private void OnDragEnter(object sender, DragEventArgs e)
    {
      e.Effect = DragDropEffects.None;
      DataObject data = e.Data as DataObject;
      if (data != null && data.ContainsFileDropList() && data.GetFileDropList().Count == 1)
      {
        e.Effect = DragDropEffects.Copy;
      }
    }

    private void OnControlGotFocus(object sender, EventArgs e)
    {
      this.IsActive = true;
    }

    private void OnControlLostFocus(object sender, EventArgs e)
    {
      this.IsActive = false;
    }

    /// <summary>
    /// Escape restores InitialPath without applying it. Enter sets skipValidation while the
    /// drop-down's suggestion mode is on, so the drop-down close path applies the selection
    /// instead.
    /// </summary>
    private void OnKeyDown(object sender, KeyEventArgs e)
    {
      if (sender is AutoSuggestComboBox)
      {
        switch (e.KeyCode)
        {
          case Keys.Escape:
            if (!string.IsNullOrEmpty(this.InitialPath) && this.CurrentPath != this.InitialPath)
            {
              this.CurrentPath = this.InitialPath;
            }
            break;
          case Keys.Return:
            if ((sender as AutoSuggestComboBox).IsAutoSuggestEnabled)
            {
              this.skipValidation = true; // Text has been changed via selection
            }
            break;
        }
      }
    }

    /// <summary>
    /// Runs after OnKeyDown. Enter applies the typed path through a deferred call unless
    /// skipValidation was set. The finally block clears the flag for every key, including when
    /// HandleException rethrows.
    /// </summary>
    private void OnKeyUp(object sender, KeyEventArgs e)
    {
      try
      {
        if (!this.skipValidation && e.KeyCode == Keys.Return)
        {
          e.Handled = true;
          if (PathHelper.TrimPath(this.CurrentPath).Length > 0) // Ignore Enter for empty path
          {
            this.ChangeCurrentPath(this.CurrentPath, true);
          }
        }
      }
      catch (Exception exc)
      {
        HandleException(exc);
      }
      finally
      {
        this.skipValidation = false;
      }
    }

    /// <summary>
    /// Applies a list selection only when the trimmed path is non-empty and differs from
    /// InitialPath by PathHelper.PathsAreEqual; the flag is cleared whether the call succeeds, is
    /// handled or throws.
    /// </summary>
    private void HandleSelectedIndexChanged()
    {
      if (this.selectedFromDropDownList)
      {
        try
        {
          if (PathHelper.TrimPath(this.CurrentPath).Length > 0 && !PathHelper.PathsAreEqual(this.CurrentPath, this.InitialPath)) // Ignore Enter for empty path and the same path
          {
            this.ChangeCurrentPath(this.CurrentPath, true);
          }
        }
        catch (Exception exc)
        {
          HandleException(exc);
        }
        finally
        {
          this.selectedFromDropDownList = false;
        }
      }
    }

    /// <summary>
    /// After Enter in the list the selection is applied at once. Otherwise the flag is cleared and
    /// the check is posted with BeginInvoke, so it applies only if SelectedIndexChanged sets the
    /// flag again before the posted call runs.
    /// </summary>
    private void OnItemDropDownClosed(object sender, EventArgs e)
    {
      AutoSuggestComboBox cb = this.control as AutoSuggestComboBox;
      if (cb != null)
      {
        if (cb.IsEnterPressed)
        {
          HandleSelectedIndexChanged();
        }
        else
        {
          this.selectedFromDropDownList = false;
          this.BeginInvoke(new MethodInvoker(HandleSelectedIndexChanged));
        }
      }
    }

    /// <summary>
    /// A negative index, such as from an empty list, leaves the flag unchanged.
    /// </summary>
    private void OnSelectedIndexChanged(object sender, EventArgs e)
    {
      AutoSuggestComboBox comboBox = this.control as AutoSuggestComboBox;
      if (comboBox != null && comboBox.SelectedIndex >= 0) // Ignore enter in empty text combobox
      {
        this.selectedFromDropDownList = true;
      }
    }

    /// <summary>
    /// The history list is reloaded on every opening, per UnitIndex and mode. If loading throws and
    /// a subscriber handles it, items stays null and the list is simply cleared.
    /// </summary>
    private void OnItemDropDown(object sender, EventArgs e)
    {
      ComboBox comboBox = sender as ComboBox;
      string[] items = null;
      try
      {
        if (this.mode == BrowseControlMode.BrowseFiles)
        {
          items = PathHistoryStore.GetFiles(this.UnitIndex).List;
        }
        else if (this.mode == BrowseControlMode.BrowseFolders)
        {
          items = PathHistoryStore.GetFolders(this.UnitIndex).List;
        }
      }
      catch (Exception exc)
      {
        HandleException(exc);
      }

      // Updating pathComboItems
      comboBox.BeginUpdate();
      comboBox.Items.Clear();
      if (items != null)
      {
        comboBox.Items.AddRange(items);
      }
      comboBox.EndUpdate();
    }

    /// <summary>
    /// With no subscriber, or none setting Handled, the same exception is thrown again from here.
    /// </summary>
    private void HandleException(Exception exc)
    {
      OperationFailedEventArgs args = new OperationFailedEventArgs(exc);
      if (this.OperationFailed != null)
      {
        this.OperationFailed(this, args);
      }
      if (!args.Handled)
      {
        throw exc;
      }
    }

    /// <summary>
    /// Raised from the inner controls' WndProc, which swallow the Tab key; the TabEventArgs flag is
    /// true when Shift is not held.
    /// </summary>
    private void FireTabPressed(TabEventArgs e)
    {
      if (this.TabPressed != null)
      {
		    this.TabPressed(this, e);
      }
    }

    /// <summary>
    /// Keyboard and list input pass true, so the delegate is invoked through
    /// SafeInvoker.BeginInvoke instead of inside the current event handler. Dialog results pass
    /// false and call it directly.
    /// </summary>
    private void ChangeCurrentPath(string path, bool doBeginInvoke)
    {
      if (doBeginInvoke)
      {
        SafeInvoker.BeginInvoke(this.pathChoosing, new object[] { this, path });
      }
      else
      {
        this.pathChoosing(this, path);
      }
    }

    /// <summary>
    /// Example: Title "Left" and InitialPath "C:\a.cs" show "Left"; with Title null or empty the
    /// box shows "C:\a.cs".
    /// </summary>
    private void UpdateCurrentPath()
    {
      if (!string.IsNullOrEmpty(this.Title))
      {
        this.CurrentPath = this.Title;
      }
      else
      {
        this.CurrentPath = this.InitialPath;
      }
    }

    /// <summary>
    /// Uses the text, or InitialPath when the text is empty, after trimming, PathHelper.TrimPath
    /// and stripping quotes. An existing directory is returned as is. For a file such as
    /// C:\src\x.cs its parent C:\src is used. An empty result, or a path without a parent, falls
    /// back to initialDir.
    /// </summary>
    private string GetCurrentDirectory()
    {
      string path = string.IsNullOrEmpty(this.CurrentPath) ? this.InitialPath : this.CurrentPath;
      if (path == null)
      {
        path = string.Empty;
      }
      path = PathHelper.TrimPath(path.Trim()).Trim('\"');
      if (path.Length == 0)
      {
        return initialDir;
      }
      else
      {
        if (Directory.Exists(path))
        {
          return path;
        }
        path = Path.GetDirectoryName(path);
        if (!string.IsNullOrEmpty(path))
        {
          return path;
        }
        return initialDir;
      }
    }

    /// <summary>
    /// The hook is tied to this control's inner editor; installing replaces any hook another
    /// BrowseControl installed on the shared instance.
    /// </summary>
    private void InstallHook()
    {
      if (this.parameters.UseHook)
      {
        KeyboardHook.Instance.Install(this.control);
      }
    }

    private void ReleaseHook()
    {
      if (this.parameters.UseHook)
      {
        KeyboardHook.Instance.Uninstall();
      }
    }

    /// <summary>
    /// User painting, opacity and double buffering make the panel paint only through
    /// OnBorderPanelPaint, which clears the background itself.
    /// </summary>
    private class BufferedPanel : FixedPanel
    {
      public BufferedPanel()
      {
        this.SetStyle(ControlStyles.UserPaint | ControlStyles.Opaque | ControlStyles.OptimizedDoubleBuffer, true);
      }
    }

    // Implement "intellisence" functionality
    private class AutoSuggestComboBox : FixedComboBox
    {
      private BrowseControl ParentControl;
      private bool isEnterPressed;
      /// <summary>
      /// Stays zero until GetComboBoxInfo succeeds in OnHandleCreated; while zero on Windows,
      /// IsAutoSuggestEnabled cannot change.
      /// </summary>
      private IntPtr dropDownBackHandle = IntPtr.Zero;
      /// <summary>
      /// Starts true so that the false assignment in OnHandleCreated counts as a change and applies
      /// the closed-list style once.
      /// </summary>
      private bool autoSuggestEnabled = true;

      public AutoSuggestComboBox(BrowseControl parent)
      {
        this.ParentControl = parent;
      }

      public bool IsAutoSuggestEnabled
      {
        get
        {
          return this.autoSuggestEnabled;
        }
        private set
        {
          // Skipped when the value is unchanged or on Windows without the list handle. Off Windows
          // only the flag changes and no class style is set. Enabling also clears IsEnterPressed.
          if (this.autoSuggestEnabled != value && (this.dropDownBackHandle != IntPtr.Zero || !NativeMethods.IsWindows))
          {
            NativeStructures.ComboBoxFlags style;
            if (value)
            {
              style = NativeStructures.ComboBoxFlags.Minimized;
              this.IsEnterPressed = false;
            }
            else
            {
              style = NativeStructures.ComboBoxFlags.Visible;
              // Which extra style flag the list gets depends on the parent's browse mode; any
              // other mode keeps only the base flag.
              if (this.ParentControl.mode == BrowseControlMode.BrowseFiles)
              {
                style |= NativeStructures.ComboBoxFlags.Notify;
              }
              else if (this.ParentControl.mode == BrowseControlMode.BrowseFolders)
              {
                style |= NativeStructures.ComboBoxFlags.OwnerDrawVariable;
              }
            }
            if (NativeMethods.IsWindows) NativeMethods.SetClassStyle(this.dropDownBackHandle, (uint)style);
            this.autoSuggestEnabled = value;
          }
        }
      }

      /// <summary>
      /// Recorded in WndProc from key-down messages while the list is open; OnItemDropDownClosed
      /// reads it to apply a selection immediately.
      /// </summary>
      public bool IsEnterPressed
      {
        get
        {
          return this.isEnterPressed;
        }
        private set
        {
          this.isEnterPressed = value;
        }
      }

      /// <summary>
      /// Selecting all on focus lets typed or pasted text replace the whole path.
      /// </summary>
      protected override void OnGotFocus(EventArgs e)
      {
        base.OnGotFocus(e);
        this.SelectAll();
      }

      protected override void WndProc(ref Message msg)
      {
        //WM_SIZE
        if (msg.Msg == 0x0005)
        {
          // Focus is checked because an unfocused box should get its caret back without a visible
          // selection, so the length becomes 0.
          int startPos = this.SelectionStart; // save cursor position
          int len = this.Focused ? this.SelectionLength : 0; // save text selection
          // Redraw is turned off during resizing so the box does not show the selection changes;
          // the finally block always turns it back on and repaints.
          NativeMethods.SendMessage(this.Handle, 0x000B, 0, 0); // WM_SETREDRAW
          try
          {
            base.WndProc(ref msg);
            this.Select(startPos, len); // restore cursor and selection
          }
          finally
          {
            NativeMethods.SendMessage(this.Handle, 0x000B, 1, 0); // WM_SETREDRAW
            this.Refresh();
          }
        }
        //WM_CTLCOLORLISTBOX
        else if (msg.Msg == 0x0134)
        {
          // The list is moved only when its drop width is larger than the space from the control's
          // left edge to the screen's right edge. Example: screen right 1920, x 1700, width 400
          // gives 400 > 220, so the list shifts 180 pixels left of the client area.
          int x = this.PointToScreen(Point.Empty).X;
          Rectangle r = Screen.FromControl(this).Bounds;
          int width = NativeMethods.SendMessage(this.Handle, 0x015F, 0, 0); // CB_GETDROPPEDWIDTH
          if (width > r.Right - x)
          {
            // Show dropdown list on the left of control
            Rectangle rcClient = this.RectangleToScreen(this.ClientRectangle);
            int dropHeight = 0;
            int dropTop = 0;
            int dropLeft = 0;
            // Estimated as item height times the visible item count, capped at MaxDropDownItems;
            // 26 items of 15 pixels give 390.
            dropHeight = this.ItemHeight * (this.Items.Count > this.MaxDropDownItems ? this.MaxDropDownItems : this.Items.Count); // Don't know how to show accurate drop-down height
            // When the estimate exceeds the space below the control's screen top, the list is
            // placed above the control; otherwise it goes six pixels below the client area.
            if (dropHeight > r.Height - this.PointToScreen(new System.Drawing.Point(0, 0)).Y) // No rooms for dropdown below, so draw it above
            {
              dropTop = rcClient.Top - dropHeight - 2;
            }
            else
            {
              dropTop = rcClient.Bottom + 6;
            }
            dropLeft = rcClient.Left - (width - (r.Right - x));
            NativeMethods.SetWindowPos(msg.LParam, IntPtr.Zero, dropLeft, dropTop, 0, 0, 1u); // SWP_NOSIZE
          }
          base.WndProc(ref msg);
        }
        // WM_PAINT
        else if (msg.Msg == 0x000F && NativeMethods.IsWindows)
        {
          DrawDropDownButton(ref msg);
        }
        // WM_MOUSEWHEEL
        else if (msg.Msg == 0x020A)
        {
          // The wheel opens the list instead of scrolling through items; the message is not passed
          // to the base class.
          this.DroppedDown = true;
        }
        else if (msg.Msg == 0x100) // WM_KEYDOWN
        {
          Keys key = (Keys)msg.WParam.ToInt64();
          if (this.DroppedDown)
          {
            // Any key other than Return pressed while the list is open resets the flag to false.
            this.IsEnterPressed = key == Keys.Return;
          }
          if (key == Keys.Down || key == Keys.Up)
          {
            // Up or Down opens a closed list and is swallowed, unless the system auto-suggest
            // popup is visible; then the key goes to that popup.
            if (!this.DroppedDown && !this.HasShowOnKeyDownPopupItem())
            {
              this.DroppedDown = true;
              return;
            }
          }
          // Tab is never passed to the base class, so focus does not move by itself; TabPressed
          // lets the owner decide.
          if (key == Keys.Tab)
          {
            this.ParentControl.FireTabPressed(new TabEventArgs((ModifierKeys & Keys.Shift) == 0));
          }
          else
          {
            base.WndProc(ref msg);
          }
        }
        else
        {
          base.WndProc(ref msg);
        }
      }
      /// <summary>
      /// The width is recalculated from the items OnItemDropDown has just loaded, before suggestion
      /// mode is switched on.
      /// </summary>
      protected override void OnDropDown(EventArgs e)
      {
        base.OnDropDown(e);
        this.UpdateDropDownWidth();
        this.IsAutoSuggestEnabled = true;
      }

      protected override void OnDropDownClosed(EventArgs e)
      {
        this.IsAutoSuggestEnabled = false;
        base.OnDropDownClosed(e);
      }

      /// <summary>
      /// The list window handle comes from GetComboBoxInfo. Setting the flag false then applies the
      /// closed-list class style for the first time.
      /// </summary>
      protected override void OnHandleCreated(EventArgs e)
      {
        base.OnHandleCreated(e);
        NativeStructures.NativeDeviceRange info = new NativeStructures.NativeDeviceRange();
        info.Size = Marshal.SizeOf(info);
        if (NativeMethods.IsWindows && NativeMethods.GetComboBoxInfo(this.Handle, ref info))
        {
          this.dropDownBackHandle = info.Data;
        }
        this.IsAutoSuggestEnabled = false;
      }

      /// <summary>
      /// Example: items 150 and 320 pixels wide give 330 with the scrollbar allowance. The result
      /// is capped at the working area width and never narrower than the parent panel, so a
      /// 400-pixel panel raises it to 400.
      /// </summary>
      private void UpdateDropDownWidth()
      {
        int dropWidth = 0;
        foreach (object item in this.Items)
        {
          dropWidth = Math.Max(dropWidth, TextRenderer.MeasureText(this.GetItemText(item), this.Font).Width);
        }
        const int scrollBarWidth = 10;
        dropWidth += scrollBarWidth;

        if (dropWidth > Screen.GetWorkingArea(this).Width)
        {
          dropWidth = Screen.GetWorkingArea(this).Width;
        }

        // Override DropDownWidth
        dropWidth = Math.Max(dropWidth, this.Parent.Width); // Not less than control width

        NativeMethods.SendMessage(this.Handle, 0x0160, dropWidth, 0); // CB_SETDROPPEDWIDTH
      }

      /// <summary>
      /// With no device context in WParam, the method calls BeginPaint itself and stores the result
      /// in WParam so the base class paints into it; EndPaint runs only in that case. After base
      /// painting, drop-down style combos get their area from (1,1) to the info's right bound
      /// filled with BackColor.
      /// </summary>
      private void DrawDropDownButton(ref Message m)
      {
        NativeStructures.NativeIconInfo pcbi = new NativeStructures.NativeIconInfo();
        IntPtr dc = m.WParam;
        bool clean = dc == IntPtr.Zero;

        if (clean)
        {
          dc = NativeMethods.BeginPaint(this.Handle, ref pcbi);
          m.WParam = dc;
        }
        try
        {
          base.WndProc(ref m);

          NativeStructures.NativeDeviceRange pcbi2 = new NativeStructures.NativeDeviceRange();
          pcbi2.Size = Marshal.SizeOf(typeof(NativeStructures.NativeDeviceRange));
          NativeMethods.GetComboBoxInfo(this.Handle, ref pcbi2);
          if (this.DropDownStyle == ComboBoxStyle.DropDown)
          {
            using (Graphics g = Graphics.FromHdcInternal(dc))
            {
              g.FillRectangle(new SolidBrush(this.BackColor), new Rectangle(1, 1, pcbi2.Bounds.Right - 2, this.Height - 1));
            }
          }
        }
        finally
        {
          if (clean)
            NativeMethods.EndPaint(this.Handle, ref pcbi);
        }
      }

      /// <summary>
      /// Enumerates the current thread's windows for one with the auto-suggest class name. The
      /// boxed result may arrive as IntPtr, int or long, so each form is unboxed; the popup counts
      /// only while visible.
      /// </summary>
      private bool HasShowOnKeyDownPopupItem()
      {
        // Since the autocomplete popup is not displayed on key down, try to not display the usual dropdown when it is available
        object _naked = null;
        if (NativeMethods.IsWindows) NativeMethods.EnumThreadWindows(NativeMethods.GetCurrentThreadId(), new NativeMethods.WindowEnumProc(FindAutoSuggestWindow), ref _naked);

        IntPtr autocompletePopup = IntPtr.Zero;
        if (_naked is IntPtr)
          autocompletePopup = (IntPtr)_naked;
        if (_naked is int)
          autocompletePopup = (IntPtr)(int)_naked;
        else if (_naked is long)
          autocompletePopup = (IntPtr)(long)_naked;
        return autocompletePopup != IntPtr.Zero && NativeMethods.IsWindowVisible(autocompletePopup) != 0;
      }

      /// <summary>
      /// Returning false stops the enumeration at the first match and stores its handle; true keeps
      /// searching.
      /// </summary>
      private bool FindAutoSuggestWindow(IntPtr hWnd, ref object found)
      {
        var sb = new StringBuilder("Auto-Suggest Dropdown".Length + 1);
        NativeMethods.GetClassName(hWnd.ToInt32(), sb, sb.Capacity);
        if (sb.ToString() == "Auto-Suggest Dropdown")
        {
          found = hWnd;
          return false;
        }
        return true;
      }
    }

    // Implement text box processing
    private class FocusSelectTextBox : TextBox
    {
      private BrowseControl parent;
      /// <summary>
      /// True once the text was selected for this focus; a later mouse release leaves the user's
      /// own selection alone.
      /// </summary>
      private bool firstFocusHandling;

      public FocusSelectTextBox(BrowseControl parent)
      {
        this.firstFocusHandling = false;
        this.parent = parent;
        this.HideSelection = false;
      }

      /// <summary>
      /// Focus gained without mouse buttons held, for example by Tab, selects all at once; a mouse
      /// click waits for OnMouseUp instead.
      /// </summary>
      protected override void OnGotFocus(EventArgs e)
      {
        base.OnGotFocus(e);
        if (MouseButtons == MouseButtons.None) // Not generic forms where entire control must be selected
        {
          this.SelectAll();
          this.firstFocusHandling = true;
        }
      }

      protected override void OnLostFocus(EventArgs e)
      {
        base.OnLostFocus(e);
        this.Select(0, 0); // Deselect text
        this.firstFocusHandling = false;
      }

      // Select text (if focused) on first mouse button up event.
      protected override void OnMouseUp(MouseEventArgs e)
      {
        base.OnMouseUp(e);
        if (this.Focused && !this.firstFocusHandling)
        {
          firstFocusHandling = true;
          this.SelectAll();
        }
      }

      /// <summary>
      /// Tab is taken from the raw key-down message and swallowed after TabPressed is raised.
      /// </summary>
      protected override void WndProc(ref Message msg)
      {
        //WM_KEYDOWN - can't catch Tab in KeyDown
        if (msg.Msg == 0x0100)
        {
          if (msg.WParam.ToInt64() == (long)Keys.Tab)
          {
            this.parent.FireTabPressed(new TabEventArgs((ModifierKeys & Keys.Shift) == 0));
            return;
          }
        }
        base.WndProc(ref msg);
      }
    }

    /// <summary>
    /// One hook instance serves the whole application, created on first use; Install binds it to
    /// one control at a time.
    /// </summary>
    private sealed class KeyboardHook
    {
      private static KeyboardHook hook;

      /// <summary>
      /// The delegate is kept in a field so it stays referenced for as long as the native hook may
      /// call it.
      /// </summary>
      private NativeMethods.HookProcedure wAllProcDelegate;
      private NativeMethods.HookHandle hhook;
      private bool replaceHotkey = false;
      private Control control;
      private HashSet<uint> hotkeysToReplace;

      private KeyboardHook()
      {
        hhook = null;
        wAllProcDelegate = new NativeMethods.HookProcedure(ProcessKeyboardEvent);
      }

      public static KeyboardHook Instance
      {
        get
        {
          if (hook == null)
            hook = new KeyboardHook();
          return hook;
        }
      }

      public bool IsInstalled
      {
        get
        {
          return hhook != null;
        }
      }

      // Replaces hotkeys and Esc key for control
      public void Install(Control control)
      {
        // Any previous hook is removed first, so only one stays registered. The new hook watches
        // keyboard input of the calling thread only, and every call starts with an empty set of
        // pressed keys.
        if (this.IsInstalled)
        {
          Uninstall();
        }
        // Create hot keys collection for which a hook does something
        hotkeysToReplace = new HashSet<uint>();
        this.control = control;
        hhook = NativeMethods.SetWindowsHookEx(2, wAllProcDelegate, IntPtr.Zero, NativeMethods.GetCurrentThreadId()); // WH_KEYBOARD
      }

      /// <summary>
      /// Clearing the key set and control together means a later Install starts fresh; calling it
      /// twice does nothing.
      /// </summary>
      public void Uninstall()
      {
        if (IsInstalled)
        {
          hotkeysToReplace.Clear();
          hhook.Dispose();
          hhook = null;
          this.control = null;
        }
      }

      /// <summary>
      /// For this hook type, wParam is the virtual key code and lParam carries the key flags.
      /// Returning 1 swallows the key; passing to CallNextHookEx lets normal processing continue.
      /// </summary>
      private int ProcessKeyboardEvent(int nCode, IntPtr wParam, IntPtr lParam)
      {
        uint keyCode = (uint)(int)wParam;
        switch (keyCode)
        {
          // Modifier keys always pass through so Control.ModifierKeys stays accurate for the
          // checks below.
          case 0x10: // Shift
          case 0x12: // Alt
          case 0x11: // Ctrl
            return NativeMethods.CallNextHookEx(hhook, nCode, wParam, lParam);
          default:
            break;
        }
        // replaceHotkey guards against re-entry; while a key is being forwarded, any nested hook
        // call goes straight to the next hook.
        if (!replaceHotkey)
        {
          if (lParam != IntPtr.Zero)
          {
            replaceHotkey = true;

            // A clear top bit marks a press. A pressed key is added to the set, and its release is
            // handled and then removed in finally.
            bool changeThisHotkey = (((long)lParam) & 0x80000000L) == 0; // Key is being pressed
            if (changeThisHotkey)
              hotkeysToReplace.Add(keyCode);

            try
            {
              // A release whose press was never recorded falls into the else branch and is
              // swallowed.
              if (hotkeysToReplace.Contains(keyCode))
              {
                switch (keyCode)
                {
                  // Only Ctrl alone counts; Ctrl+Shift+X or a release falls out of the switch and
                  // reaches the next hook.
                  case 0x58: // X/Ctrl+X
                    if (Control.ModifierKeys == Keys.Control && changeThisHotkey)
                    {
                      // The decimal value 768 equals 0x0300, the same message Shift+Delete sends
                      // further below.
                      NativeMethods.SendMessage(this.control.Handle, 768, 0, 0);
                      return 1;
                    }
                    else
                      break;
                  case 0x41: // A/Ctrl+A
                    if (Control.ModifierKeys == Keys.Control && changeThisHotkey)
                    {
                      if (this.control is AutoSuggestComboBox)
                      {
                        (this.control as AutoSuggestComboBox).SelectAll();
                      }
                      else if (this.control is FocusSelectTextBox)
                      {
                        (this.control as FocusSelectTextBox).SelectAll();
                      }
                      return 1;
                    }
                    else
                      break;
                  case 0x43: // C/Ctrl+C
                    if (Control.ModifierKeys == Keys.Control && changeThisHotkey)
                    {
                      NativeMethods.SendMessage(this.control.Handle, 0x0301, 0, 0);
                      return 1;
                    }
                    else
                      break;
                  case 0x56: // V/Ctrl+V
                    if (Control.ModifierKeys == Keys.Control && changeThisHotkey)
                    {
                      NativeMethods.SendMessage(this.control.Handle, 0x0302, 0, 0);
                      return 1;
                    }
                    else
                      break;
                  case 0x5A: // Z/Ctrl+Z
                    {
                      if (Control.ModifierKeys == Keys.Control && changeThisHotkey)
                      {
                        // For a combo box the message goes to its child edit window when one is
                        // found, otherwise to the control itself.
                        IntPtr editHwnd = NativeMethods.FindWindowEx(this.control.Handle, IntPtr.Zero, "Edit", null);
                        if (editHwnd != IntPtr.Zero)
                          NativeMethods.SendMessage(editHwnd, 0x0304, 0, 0);
                        else
                          NativeMethods.SendMessage(this.control.Handle, 0x0304, 0, 0);
                        return 1;
                      }
                      else
                        break;
                    }
                  // Ctrl+Insert sends the same message as Ctrl+C and Shift+Insert the same as
                  // Ctrl+V. Insert with no modifier or other modifiers is forwarded as a plain
                  // key-down (0x100) or key-up (0x101).
                  case 0x2D: // INSERT/SHIFT+INSERT/CONTROL+INSERT
                    if (Control.ModifierKeys == Keys.Control && changeThisHotkey)
                    {
                      NativeMethods.SendMessage(this.control.Handle, 0x0301, 0, 0);
                      return 1;
                    }
                    else if (Control.ModifierKeys == Keys.Shift && changeThisHotkey)
                    {
                      NativeMethods.SendMessage(this.control.Handle, 0x0302, 0, 0);
                      return 1;
                    }
                    else
                    {
                      NativeMethods.SendMessage(this.control.Handle, changeThisHotkey ? 0x100 : 0x101, wParam, lParam);
                      return 1;
                    }
                  // Shift+Delete sends the same message as Ctrl+X; every other Delete is forwarded
                  // as key-down or key-up.
                  case 0x2E: // DELETE/SHIFT+DELETE
                    if (Control.ModifierKeys == Keys.Shift && changeThisHotkey)
                    {
                      NativeMethods.SendMessage(this.control.Handle, 0x0300, 0, 0);
                      return 1;
                    }
                    else
                    {
                      NativeMethods.SendMessage(this.control.Handle, changeThisHotkey ? 0x100 : 0x101, wParam, lParam);
                      return 1;
                    }
                  // Alt+Down sends 0x014F with wParam 1 to the combo box; other Down presses are
                  // forwarded as plain keys.
                  case 0x28: // DOWN/ALT+DOWN
                    if (Control.ModifierKeys == Keys.Alt && changeThisHotkey)
                    {
                      NativeMethods.SendMessage(this.control.Handle, 0x014F, 1, 0);
                      return 1;
                    }
                    else
                    {
                      NativeMethods.SendMessage(this.control.Handle, changeThisHotkey ? 0x100 : 0x101, wParam, lParam);
                      return 1;
                    }
                  // With Ctrl held, Tab goes on to the next hook for the host; plain Tab goes to
                  // the control, whose WndProc raises TabPressed.
                  case 0x09: // Tab/CONTROL+Tab
                    if ((Control.ModifierKeys & Keys.Control) != 0) // Don't switch tabs
                      return NativeMethods.CallNextHookEx(hhook, nCode, wParam, lParam);
                    else
                    {
                      NativeMethods.SendMessage(this.control.Handle, changeThisHotkey ? 0x100 : 0x101, wParam, lParam);
                      return 1;
                    }
                  // These navigation keys are sent straight to the control as key-down or key-up
                  // and not passed on to the host.
                  case 0x0D: // ENTER
                  case 0x1B: // ESC
                  case 0x23: // END
                  case 0x24: // HOME
                  case 0x25: // LEFT
                  case 0x26: // UP
                  case 0x27: // RIGHT
                    NativeMethods.SendMessage(this.control.Handle, changeThisHotkey ? 0x100 : 0x101, wParam, lParam);
                    return 1;
                  // Backspace is sent as 0x102 on press and 0x101 on release, not as a key-down.
                  case 0x08: // BACK
                    NativeMethods.SendMessage(this.control.Handle, changeThisHotkey ? 0x102 : 0x101, wParam, lParam);
                    return 1;
                  // Other keys in the set fall through to the end and reach the next hook
                  // unchanged.
                  default:
                    break;
                }
              }
              else
                return 1;
            }
            catch { }
            finally
            {
              // Runs on every exit from the try, including the early returns, so a release always
              // clears its key and the re-entry guard.
              if (!changeThisHotkey)
              {
                this.hotkeysToReplace.Remove(keyCode);
              }
              replaceHotkey = false;
            }
          }
        }

        // Reached for unhandled keys, null lParam, nested calls and exceptions swallowed by the
        // empty catch.
        return NativeMethods.CallNextHookEx(hhook, nCode, wParam, lParam);
      }
    }
  }
}
