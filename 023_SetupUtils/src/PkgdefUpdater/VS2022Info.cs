/*
 * Describes one Visual Studio 17.0 instance. Everything except the type and version strings is
 * inherited from VS2017Info.
 */
using System;
using Microsoft.VisualStudio.Setup.Configuration;

namespace SetupUtils.PkgdefUpdater
{
  internal class VS2022Info : VS2017Info
  {
    public VS2022Info(ISetupInstance inst) : base(inst) {}
    public override IdeType Type { get; } = IdeType.VS2022;
    public override string TypeString { get; } = "VS2022";
    public override string VersionString { get; } = "17.0";
  }
}
