/*
 * Describes one Visual Studio 18.0 instance. Everything except the type and version strings is
 * inherited.
 */
using System;
using Microsoft.VisualStudio.Setup.Configuration;

namespace SetupUtils.PkgdefUpdater
{
  internal class VS2026Info : VS2022Info
  {
    public VS2026Info(ISetupInstance inst) : base(inst) {}
    public override IdeType Type { get; } = IdeType.VS2026;
    public override string TypeString { get; } = "VS2026";
    public override string VersionString { get; } = "18.0";
  }
}
