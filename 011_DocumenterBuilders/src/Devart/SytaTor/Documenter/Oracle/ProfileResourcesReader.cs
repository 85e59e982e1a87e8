/*
 * Fills in the resource limits of Oracle profile models that already exist, one result row per
 * profile and resource. Each row names a profile and a resource. Read looks the profile up through
 * FindOwnerModel, matches the resource name against a fixed set of names and stores the limit text
 * in the matching property. Password resources are considered only when the server reports user
 * authentication support. A row whose profile isn't found, or whose resource isn't recognised,
 * changes nothing.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

using Devart.SytaTor.DbObjectModels;
using Devart.SytaTor.DbObjectModels.Oracle;
using DocumenterBuilders;

namespace Devart.SytaTor.Documenter.Oracle
{
  internal class ProfileResourcesReader : RepositoryObjectBase
	{
		public ProfileResourcesReader()
			: base(DbObjectType.Profile, "Profile Resources")
		{
		}

		public override string GetQuery(string roleName)
		{
			return this.BuildQuery("Profile Resources", roleName);
		}

		public override void Read(IDataReader reader)
		{
      string profileName = reader.GetString(reader.GetOrdinal("PROFILE"));
			Debug.Assert(!string.IsNullOrEmpty(profileName));

      // The profile model has to be present already; when the lookup returns null the whole row is
      // skipped.
      OracleProfileModel model = (OracleProfileModel) FindOwnerModel(profileName);

			if (model != null)
			{
				var resourceName = reader.GetString(reader.GetOrdinal("resource_name"));
				var resourceValue = reader.GetString(reader.GetOrdinal("limit"));
				// Names are matched with case-sensitive ordinal Equals, so a name that matches
				// none of the checks, such as a lowercase spelling, leaves the model unchanged.
				if (resourceName.Equals("CPU_PER_SESSION"))
				{
					model.CpuPerSession = resourceValue;
				}
				else if (resourceName.Equals("CPU_PER_CALL"))
				{
					model.CpuPerCall = resourceValue;
				}
				else if (resourceName.Equals("CONNECT_TIME"))
				{
					model.ConnectTime = resourceValue;
				}
				else if (resourceName.Equals("IDLE_TIME"))
				{
					model.IdleTime = resourceValue;
				}
				else if (resourceName.Equals("SESSIONS_PER_USER"))
				{
					model.SessionPerUser = resourceValue;
				}
				else if (resourceName.Equals("LOGICAL_READS_PER_SESSION"))
				{
					model.LocalReadsPerSession = resourceValue;
				}
				else if (resourceName.Equals("LOGICAL_READS_PER_CALL"))
				{
					model.LocalReadsPerCall = resourceValue;
				}
				else if (resourceName.Equals("PRIVATE_SGA"))
				{
					model.PrivateSga = resourceValue;
				}
				else if (resourceName.Equals("COMPOSITE_LIMIT"))
				{
					model.CompositeLimit = resourceValue;
				}
				else if (Context.ServerInfo.IsPropertySupported("SupportsUserAuthentication"))
				{
					if (resourceName.Equals("PASSWORD_LIFE_TIME"))
					{
						// The time-based password limits (life, grace, reuse time and lock time)
						// pass through GetCorrectPasswordValue with the server info, while reuse
						// max, verify function and failed login attempts are stored as read.
						model.PasswordLifeTime = Devart.SytaTor.DbObjects.Oracle.OracleProfile.GetCorrectPasswordValue(base.Context.ServerInfo, resourceValue);
					}
					else if (resourceName.Equals("PASSWORD_GRACE_TIME"))
					{
						model.PasswordGraceTime = Devart.SytaTor.DbObjects.Oracle.OracleProfile.GetCorrectPasswordValue(base.Context.ServerInfo, resourceValue);
					}
					else if (resourceName.Equals("PASSWORD_REUSE_MAX"))
					{
						model.PasswordReuseMax = resourceValue;
					}
					else if (resourceName.Equals("PASSWORD_REUSE_TIME"))
					{
						model.PasswordReuseTime = Devart.SytaTor.DbObjects.Oracle.OracleProfile.GetCorrectPasswordValue(base.Context.ServerInfo, resourceValue);
					}
					else if (resourceName.Equals("PASSWORD_VERIFY_FUNCTION"))
					{
						model.PasswordVerifyFunction = resourceValue;
					}
					else if (resourceName.Equals("FAILED_LOGIN_ATTEMPTS"))
					{
						model.FailedLoginAttempts = resourceValue;
					}
					else if (resourceName.Equals("PASSWORD_LOCK_TIME"))
					{
						model.PasswordLockTime = Devart.SytaTor.DbObjects.Oracle.OracleProfile.GetCorrectPasswordValue(base.Context.ServerInfo, resourceValue);
					}
				}
			}
		}
	}
}
