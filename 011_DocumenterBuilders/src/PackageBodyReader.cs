/*
 * Appends source text rows to the bodies of packages already in the Package collection, and
 * creates no models of its own. Each row is matched by owner and name, with the database name used
 * when the result has no OWNER column. Text is concatenated in row order onto Body.DefinitionText.
 */
namespace DocumenterBuilders {
  using System.Data;
  using Devart.SytaTor;
  using Devart.SytaTor.DbObjectModels;
  using Devart.SytaTor.DbObjectModels.Oracle;
  using Devart.SytaTor.DbObjects.Oracle;
  using Devart.SytaTor.Repository;
  internal class PackageBodyReader : RepositoryObjectBase {
    private IDescribeModelCollection packages;
    /// <summary>
    /// Search position kept across Read calls and passed by ref to FindByOwnerAndName.
    /// </summary>
    private int lastIndex;
    private IDbObjectModel databaseModel;
    public PackageBodyReader() : base(DbObjectType.PackageBody, "Package Body Source Text") {
    }
    public override void BeforeFetch() {
      base.BeforeFetch();
      packages = Context.GetCollection(this, DbObjectType.Package);
      databaseModel = Context.GetRootModel(DbObjectType.Database);
    }
    public override string GetQuery(string condition) {
      return BuildQuery("Package Body Source Text", condition);
    }
    public override void Read(IDataReader reader) {
      string name = reader.GetString(reader.GetOrdinal("NAME"));
      int ownerIndex = FindFieldIndex(reader, "OWNER");
      string owner = ownerIndex == -1 ? databaseModel.Name : reader.GetString(ownerIndex);
      OraclePackageModel package = (object)ReaderExtensions.FindByOwnerAndName(packages, owner, name, ref lastIndex) as OraclePackageModel;
      if ((object)package != null) {
        // Each row's normalized text is added to what earlier rows stored, so the result grows
        // line by line.
        string text = package.Body.DefinitionText;
        text += OracleSourceObjectUtils.NormalizeSources(reader.GetString(reader.GetOrdinal("TEXT")));
        package.Body.SetCachedString(5, text, Cache);
      }
    }
  }
}
