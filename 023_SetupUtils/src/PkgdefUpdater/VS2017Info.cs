/*
 * Describes one Visual Studio 15.0 instance from the setup API. The install directory is the
 * instance's installation path plus Common7\IDE, and the inherited extensions and devenv paths
 * follow from it. The stored instance also feeds the version folder and ToString.
 */
using System;
using System.IO;
using Microsoft.VisualStudio.Setup.Configuration;

namespace SetupUtils.PkgdefUpdater
{
  internal class VS2017Info : VS2015Info
  {
    private ISetupInstance inst;

    public VS2017Info(ISetupInstance inst)
    {
      this.inst = inst;
    }

    public override IdeType Type { get { return IdeType.VS2017; } }
    public override string TypeString { get { return "VS2017"; } }
    public override string VersionString { get { return "15.0"; } }

    public override string GetVersionFolder()
    {
      // For example, instance id abc123 gives 15.0_abc123Exp.
      return VersionString + "_" + inst.GetInstanceId() + "Exp";
    }
    protected override string GetInstallDir()
    {
      // A null installation path gives the relative path Common7\IDE.
      return Path.Combine(inst.GetInstallationPath() ?? string.Empty, @"Common7", @"IDE");
    }
    public override string ToString()
    {
      return base.ToString() + "; DispName: " + inst.GetDisplayName() +
             "; InstallationName: " + inst.GetInstallationName() +
             "; GetInstanceId: " + inst.GetInstanceId() +
             "; InstallationVersion: " + inst.GetInstallationVersion();
    }
  }
}
