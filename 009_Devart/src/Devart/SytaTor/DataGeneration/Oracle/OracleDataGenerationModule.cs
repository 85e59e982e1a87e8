using System.Runtime.InteropServices;
using Devart.Shell;

namespace Devart.SytaTor.DataGeneration.Oracle
{
	/// <summary>
	/// File › New Data Generation of Oracle connections. The module id appears in both attributes
	/// and they must be kept equal.
	/// </summary>
	[Module("A4D2B9E7-5C31-4F8A-B6E0-7E19C3D5A842", false, Feature = "DataGenerator")]
	[Guid("A4D2B9E7-5C31-4F8A-B6E0-7E19C3D5A842")]
	internal class OracleDataGenerationModule : DataGenerationModule
	{
		public OracleDataGenerationModule() : base(Constants.OracleProviderId)
		{
		}
	}
}
