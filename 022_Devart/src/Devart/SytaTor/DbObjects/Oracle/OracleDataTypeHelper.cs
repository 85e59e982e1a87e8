using System;
using System.Collections.Generic;
using System.Linq;
using Devart.Shell;
using Devart.SytaTor.DbObjectModels.Oracle;
using Devart.SytaTor.Repository;

namespace Devart.SytaTor.DbObjects.Oracle
{
  /// <summary>
  /// The reference of a type named in Oracle's catalog: the creator's reference, bound to a new
  /// OracleDataTypeModel when the name is one of Oracle's own types.
  /// </summary>
  internal class OracleDataTypeHelper : IDataTypeHelper
  {
    public IDbObjectReference CreateTypeReference(IEnumerable<Tuple<DataTypeModelProperty, string>> properties, IServerInformation serverInfo, ReferenceCreator createReference)
    {
      string name = properties.Where(p => p.Item1 == DataTypeModelProperty.Name).Select(p => p.Item2).FirstOrDefault();
      IDbObjectReference reference = createReference(new List<string> { name }, TextSpan.Empty, DbObjectType.DataType, DbObjectReferenceType.Type);
      if (name != null && OracleDataTypeModel.IsPredefined(name))
      {
        reference.Object = new OracleDataTypeModel(name, null);
      }
      return reference;
    }
  }
}
