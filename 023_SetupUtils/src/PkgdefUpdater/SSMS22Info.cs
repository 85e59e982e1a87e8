/*
 * Describes one SSMS 22.0 setup-API instance. All paths come from the instance through VS2017Info,
 * and only the type and version strings differ.
 */
using System;
using Microsoft.VisualStudio.Setup.Configuration;

namespace SetupUtils.PkgdefUpdater
{
  internal class SSMS22Info : SSMS21Info
  {
    public SSMS22Info(ISetupInstance inst) : base(inst) {}
    public override IdeType Type { get { return IdeType.SSMS22; } }
    public override string TypeString { get { return "SSMS22"; } }
    public override string VersionString { get { return "22.0"; } }
  }
}
