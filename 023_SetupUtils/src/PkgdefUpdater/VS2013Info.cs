/*
 * Uses the same registry-based lookups as VS2010Info, with version 12.0 in the key.
 */
namespace SetupUtils.PkgdefUpdater
{
  internal class VS2013Info : VS2010Info
  {
    public override IdeType Type { get { return IdeType.VS2013; } }
    public override string TypeString { get { return "VS2013"; } }
    public override string VersionString { get { return "12.0"; } }
  }
}
