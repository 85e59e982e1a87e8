/*
 * Describes one Visual Studio 16.0 instance, with all paths coming from the wrapped setup instance
 * through VS2017Info.
 */
using System;
using Microsoft.VisualStudio.Setup.Configuration;

namespace SetupUtils.PkgdefUpdater
{
  internal class VS2019Info : VS2017Info
  {
    public VS2019Info(ISetupInstance inst) : base(inst) {}
    public override IdeType Type { get { return IdeType.VS2019; } }
    public override string TypeString { get { return "VS2019"; } }
    public override string VersionString { get { return "16.0"; } }
  }
}
