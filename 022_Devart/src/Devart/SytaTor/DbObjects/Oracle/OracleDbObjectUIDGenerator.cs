using System.Linq;
using Devart.Shell;

namespace Devart.SytaTor.DbObjects.Oracle
{
  /// <summary>
  /// The UID of the object a reference names, as its model's: the qualified name of the
  /// reference's names (the schema's, the object's), quoted by the Oracle name converter.
  /// </summary>
  internal class OracleDbObjectUIDGenerator : IDbObjectUIDGenerator
  {
    public string Generate(IDbObjectReference reference)
    {
      ISchemaObjectNameConverter converter = ServiceManager.GetContainer(Constants.OracleProviderId).Resolve<ISchemaObjectNameConverter>();
      return converter.Build(reference.GetFullName().ToArray());
    }
  }
}
