/*
 * Lists the directory objects visible to a connection on an async operation and provides display
 * text for each one. Each start of the operation creates a new entry list, and DoWork then opens
 * the connection if needed, queries SYS.ALL_DIRECTORIES and adds one DirectoryEntry per row.
 * DirectoryEntries is null until the operation has started.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Controls;

using Devart.Shell;
using Devart.SytaTor.Utils;
using Devart.SytaTor;
using Devart.SytaTor.Compare;
using System.Linq;
using System.Text;

internal sealed class DirectoryEntry
{
  private string directoryName;
  private string directoryPath;

  public string DirectoryName
  {
    get { return directoryName; }
    set { directoryName = value; }
  }

  public string DirectoryPath
  {
    get { return directoryPath; }
    set { directoryPath = value; }
  }

  /// <summary>
  /// A null path yields the name alone, or an empty string when the name is also null. With a name
  /// DIR and a path P, the result is "DIR (P)". An empty path appends nothing after the name.
  /// </summary>
  public override string ToString()
  {
    if (this.DirectoryPath == null)
      return this.DirectoryName ?? string.Empty;

    StringBuilder sb = new StringBuilder();
    if (this.DirectoryName != null)
      sb.Append(this.DirectoryName);

    if (!string.IsNullOrEmpty(this.DirectoryPath))
      sb.Append(" (").Append(this.DirectoryPath).Append(')');

    return sb.ToString();
  }
}

internal sealed class DirectoryListOperation : Devart.Shell.Common.AsyncOperation.AsyncOperation
{
  /// <summary>
  /// A null connection is rejected when the operation is constructed, not later when it runs.
  /// </summary>
  public DirectoryListOperation(IDataConnectionSupport connectionSupport) : base(ServiceManager.SyncInvoke, true)
  {
    if (connectionSupport == null)
      throw new ArgumentNullException("connectionSupport");

    this.connectionSupport = connectionSupport;
  }

  IDataConnectionSupport connectionSupport;
  List<DirectoryEntry> directoryEntries;

  public IList<DirectoryEntry> DirectoryEntries
  {
    get { return directoryEntries; }
  }

  /// <summary>
  /// A new list is created on every start, so running the operation again does not keep rows from
  /// the previous run.
  /// </summary>
  protected override void OnStart(System.ComponentModel.CancelEventArgs e)
  {
    directoryEntries = new List<DirectoryEntry>();

    base.OnStart(e);
  }

  protected override void DoWork()
  {
    // The connection is opened only when it is closed.
    if (!this.connectionSupport.IsOpen)
      this.connectionSupport.Open();

    QueryHelper.ExecuteReader(
      connectionSupport,
      "SELECT DIRECTORY_NAME, DIRECTORY_PATH " +
      "FROM SYS.ALL_DIRECTORIES",
      ReadDirectories,
      null);
  }

  /// <summary>
  /// Column 0 is read as the name and column 1 as the path, in the order the SELECT lists them.
  /// </summary>
  void ReadDirectories(System.Data.IDataReader reader)
  {
    while (reader.Read())
    {
      string DIRECTORY_NAME = reader.GetString(0);
      string DIRECTORY_PATH = reader.GetString(1);

      this.directoryEntries.Add(new DirectoryEntry()
      {
        DirectoryName = DIRECTORY_NAME,
        DirectoryPath = DIRECTORY_PATH
      });
    }
  }
}
