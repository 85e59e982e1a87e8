/*
 * Describes one SSMS 21.0 instance from the setup API, reusing VS2017Info's instance-based install
 * path and version folder.
 */
using Microsoft.VisualStudio.Setup.Configuration;

namespace SetupUtils.PkgdefUpdater
{
  internal class SSMS21Info : VS2017Info
  {
    public SSMS21Info(ISetupInstance inst) : base(inst) {}
    public override IdeType Type { get { return IdeType.SSMS21; } }
    public override string TypeString { get { return "SSMS21"; } }
    public override string VersionString { get { return "21.0"; } }
  }
}
