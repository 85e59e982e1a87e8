using System;

namespace Devart.SytaTor
{
	public static class Constants
	{
		/// <summary>
		/// The Oracle provider: its connections and the child container of its services.
		/// </summary>
		public static readonly Guid OracleProviderId = new Guid("7D3C2B8E-5A41-4F0B-9E6D-1C8A4F2B7E35");
	}
}
