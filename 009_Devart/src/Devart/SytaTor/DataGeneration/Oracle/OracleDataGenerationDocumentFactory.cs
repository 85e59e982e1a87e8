using System.Runtime.InteropServices;
using Devart.Shell;

namespace Devart.SytaTor.DataGeneration.Oracle
{
	/// <summary>
	/// Oracle's data generation documents; files with the dgen extension open with it, while the
	/// DataGenerator feature is available. The Guid attribute matches the factory id.
	/// </summary>
	[DocumentFactoryExtension(Extension = "dgen", Order = 257)]
	[DocumentFactoryFilter(Resource = typeof(DataGeneratorSR), Name = "DataGenerationDocumentFileFilter", Order = 8193, Usage = FilterUsages.Save)]
	[DocumentFactory("6C1E8F3A-2B7D-4A59-9E04-3D8B1F5C7A26", Feature = "DataGenerator")]
	[Guid("6C1E8F3A-2B7D-4A59-9E04-3D8B1F5C7A26")]
	internal class OracleDataGenerationDocumentFactory : DataGenerationDocumentFactory
	{
		public OracleDataGenerationDocumentFactory() : base(Constants.OracleProviderId)
		{
		}
	}
}
