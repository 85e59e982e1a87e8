using System.Runtime.InteropServices;
using Devart.Shell;

namespace Devart.SytaTor.Compare.Oracle
{
	/// <summary>
	/// The Oracle comparison's services. Its GUID is the Oracle provider's (Constants.OracleProviderId),
	/// so the child container that 004's registrations fill under it is the provider's
	/// container, the one the other Oracle screens resolve from.
	/// </summary>
	[Guid("7D3C2B8E-5A41-4F0B-9E6D-1C8A4F2B7E35")]
	public class OracleComparisonService : IComparisonService
	{
		public IIocContainer Container => ServiceManager.Container[typeof(OracleComparisonService).GUID];
	}
}
