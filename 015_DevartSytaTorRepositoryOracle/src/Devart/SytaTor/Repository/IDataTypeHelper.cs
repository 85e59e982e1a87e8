using System;
using System.Collections.Generic;
using Devart.Shell;

namespace Devart.SytaTor.Repository
{
    /// <summary>
    /// Makes the reference to a type named in the catalog (its name among the properties).
    /// </summary>
    public delegate IDbObjectReference ReferenceCreator(IList<string> names, TextSpan span, DbObjectType type, DbObjectReferenceType referenceType);

    /// <summary>
    /// The reference of a data type: the reference the creator makes, bound (Object) to a model of
    /// the type when it is one of the server's own, unbound for a user-defined one.
    /// </summary>
    public interface IDataTypeHelper
    {
        IDbObjectReference CreateTypeReference(IEnumerable<Tuple<DataTypeModelProperty, string>> properties, IServerInformation serverInfo, ReferenceCreator createReference);
    }
}
