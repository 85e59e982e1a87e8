using System.Data;
using Devart.SytaTor.Data;

namespace Devart.SytaTor.QueryProfiler
{
  /// <summary>
  /// The command a profiler runs its statements with, on the connection locked for the run; Cancel
  /// stops the statement running on that connection.
  /// </summary>
  public class CancelableCommand
  {
    public CancelableCommand(IDbCommand command)
    {
      OriginalCommand = command;
    }

    public IDbCommand OriginalCommand { get; }

    public IDbConnectionExtension Connection => (IDbConnectionExtension) OriginalCommand.Connection;

    public string CommandText
    {
      get { return OriginalCommand.CommandText; }
      set { OriginalCommand.CommandText = value; }
    }

    public int ExecuteNonQuery() => OriginalCommand.ExecuteNonQuery();

    public IDataReader ExecuteReader() => OriginalCommand.ExecuteReader();

    public void Cancel() => OriginalCommand.Cancel();
  }
}
