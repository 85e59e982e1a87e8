/*
 * Uses the same registry-based lookups as VS2010Info, with version 11.0 in the key.
 */
namespace SetupUtils.PkgdefUpdater
{
  internal class VS2012Info : VS2010Info
  {
    public override IdeType Type { get { return IdeType.VS2012; } }
    public override string TypeString { get { return "VS2012"; } }
    public override string VersionString { get { return "11.0"; } }
  }
}
