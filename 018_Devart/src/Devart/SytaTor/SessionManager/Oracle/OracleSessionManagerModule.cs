/*
 * Registers the Oracle session manager module under a fixed GUID, supplying its tool window id
 * and, only in the PowerShell IDE type, an "Oracle" context prefix.
 */
using System;
using System.Runtime.InteropServices;
using Devart.Shell;

#nullable enable
namespace Devart.SytaTor.SessionManager.Oracle
{
  [Module("69FE3E38-AFF5-4882-B484-FA253DC8672D", false)]
  [Guid("69FE3E38-AFF5-4882-B484-FA253DC8672D")]
  internal class OracleSessionManagerModule : SessionManagerModule
  {
    public OracleSessionManagerModule() { }

    protected override string ContextPrefix
    {
      get
      {
        if (ServiceManager.Shell.IdeType == IdeType.SQLToolsPowerShell)
          return "Oracle";
        else
          return base.ContextPrefix;
      }
    }

    protected override Guid ToolWindowId => Constants.OracleSessionManagerToolWindowId;
  }
}
