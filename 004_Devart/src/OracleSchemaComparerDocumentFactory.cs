/*
 * Registers the Oracle factory for schema comparison documents opened from .scomp files, with all
 * document handling coming from the generic base class.
 */
using Devart.SytaTor.Compare;
using Devart.SytaTor.Compare.UI;
using Devart.Shell;
using System.Runtime.InteropServices;

/// <summary>
/// The factory identifier matches the Guid attribute below.
/// </summary>
[DocumentFactoryAttribute("03831EC7-8745-4B1F-AEA3-7FE8430D3B9E", Feature = "SchemaComparer")]
[DocumentFactoryFilterAttribute(Name = "ScompFileFilter", Resource = typeof(Devart.SytaTor.CompareSR), Order = 4105, Usage = FilterUsages.Open)]
[DocumentFactoryExtensionAttribute(Extension = "scomp", Order = 1232)]
[Guid("03831EC7-8745-4B1F-AEA3-7FE8430D3B9E")]
internal class OracleSchemaComparerDocumentFactory : ComparisonDocumentFactory<SchemaComparisonObject>
{
    /// <summary>
    /// Binds the base factory to the Oracle provider id.
    /// </summary>
    public OracleSchemaComparerDocumentFactory()
        : base(Devart.SytaTor.Constants.OracleProviderId)
    {
    }
}
