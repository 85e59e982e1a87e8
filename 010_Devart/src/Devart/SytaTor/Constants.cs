using System;

namespace Devart.SytaTor
{
	public static class Constants
	{
		/// <summary>
		/// The Oracle provider: its connections and the child container of its services.
		/// </summary>
		public static readonly Guid OracleProviderId = new Guid("7D3C2B8E-5A41-4F0B-9E6D-1C8A4F2B7E35");

		/// <summary>
		/// The Session Manager tool window of Oracle connections.
		/// </summary>
		public static readonly Guid OracleSessionManagerToolWindowId = new Guid("8BFD8DCF-49E0-428b-A443-365F82C567F3");

		/// <summary>
		/// The Security Manager tool window of Oracle connections.
		/// </summary>
		public static readonly Guid OracleSecurityManagerToolWindowGuid = new Guid("72E2F95C-EFE2-4e36-AE24-FF716EF92EE2");
	}
}
