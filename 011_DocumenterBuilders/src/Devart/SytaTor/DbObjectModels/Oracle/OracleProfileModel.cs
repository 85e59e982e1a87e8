/*
 * Holds one Oracle profile, registered as DbObjectType.Profile. Every limit is a plain string
 * property, so nothing here checks, converts or compares values. A caller that needs numbers must
 * parse each limit itself and handle the keyword values, which will not parse.
 */
namespace Devart.SytaTor.DbObjectModels.Oracle
{
	/// <summary>
	/// A profile's resource and password limits, as the catalog gives them (a number, UNLIMITED
	/// or DEFAULT).
	/// </summary>
	public class OracleProfileModel : DbObjectModel
	{
		public OracleProfileModel(ObjectModelName name, ILocation location)
			: base(name, location, DbObjectType.Profile)
		{
		}

		public string CompositeLimit { get; set; }

		public string ConnectTime { get; set; }

		public string CpuPerCall { get; set; }

		public string CpuPerSession { get; set; }

		public string IdleTime { get; set; }

		public string LocalReadsPerCall { get; set; }

		public string LocalReadsPerSession { get; set; }

		public string PrivateSga { get; set; }

		public string SessionPerUser { get; set; }

		public string FailedLoginAttempts { get; set; }

		public string PasswordGraceTime { get; set; }

		public string PasswordLifeTime { get; set; }

		public string PasswordLockTime { get; set; }

		public string PasswordReuseMax { get; set; }

		public string PasswordReuseTime { get; set; }

		public string PasswordVerifyFunction { get; set; }
	}
}
