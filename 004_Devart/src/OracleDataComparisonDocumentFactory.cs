/*
 * Registers the document factory for Oracle data comparison documents. The factory is tied to the
 * "dcomp" extension, gated by the DataComparer feature, and adds an open-file filter. The shared
 * generic factory does the work, typed by DataComparisonObject and the Oracle provider id.
 */
using System;
using System.Runtime.InteropServices;
using Devart.SytaTor.Compare;
using Devart.SytaTor.Compare.UI;
using System.Diagnostics.CodeAnalysis;
using Devart.SytaTor;
using Devart.Shell;

[Guid("1452D553-5E06-4B15-82DE-A1803FA89122")]
[DocumentFactory("1452D553-5E06-4B15-82DE-A1803FA89122", Feature = "DataComparer")]
[DocumentFactoryExtension(Extension = "dcomp", Order = 1231)]
[DocumentFactoryFilter(Name = "DcompFileFilter", Resource = typeof(CompareSR), Order = 4104, Usage = FilterUsages.Open)]
internal class OracleDataComparisonDocumentFactory : ComparisonDocumentFactory<DataComparisonObject>
{
	public OracleDataComparisonDocumentFactory() : base(Constants.OracleProviderId)
	{
	}
}
