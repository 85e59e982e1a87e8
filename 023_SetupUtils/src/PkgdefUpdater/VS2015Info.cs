/*
 * Uses the same registry-based lookups as VS2010Info, with version 14.0 in the key.
 */
namespace SetupUtils.PkgdefUpdater
{
  internal class VS2015Info : VS2010Info
  {
    public override IdeType Type { get { return IdeType.VS2015; } }
    public override string TypeString { get { return "VS2015"; } }
    public override string VersionString { get { return "14.0"; } }
  }
}
