using System;

namespace Devart.SytaTor.DbObjectModels.Oracle
{
	public class OracleUserModel : OraclePrincipalModel
	{
		public OracleUserModel(ObjectModelName name, ILocation location)
			: base(name, location, DbObjectType.User)
		{
		}

		public DateTime Created { get; set; }

		public string AccountStatus { get; set; }

		public string DefaultTablespace { get; set; }

		public string TemporaryTablespace { get; set; }

		public string ExternalName { get; set; }

		public string Profile { get; set; }

		/// <summary>
		/// True when the account status says LOCKED (LOCKED, LOCKED(TIMED), EXPIRED &amp; LOCKED, …).
		/// </summary>
		public bool IsAccountLocked
		{
			get
			{
				return AccountStatus != null && AccountStatus.IndexOf("LOCKED", StringComparison.OrdinalIgnoreCase) >= 0;
			}
		}

		/// <summary>
		/// True when the account status says EXPIRED (EXPIRED, EXPIRED(GRACE), EXPIRED &amp; LOCKED, …).
		/// </summary>
		public bool IsPasswordExpired
		{
			get
			{
				return AccountStatus != null && AccountStatus.IndexOf("EXPIRED", StringComparison.OrdinalIgnoreCase) >= 0;
			}
		}
	}
}
