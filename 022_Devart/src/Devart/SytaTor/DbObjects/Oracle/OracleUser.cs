/*
 * Reads an Oracle user from DBA_USERS, with its tablespace quotas, and writes CREATE, ALTER and
 * DROP USER for it; the base class's AddGrantStatements adds the grants. LoadInternal skips the
 * user row for PUBLIC, then reloads quotas and privileges. GetAlterStatements compares with
 * another loaded state and puts only the clauses that differ into one ALTER USER, which is left
 * out when nothing differs; grant changes follow it. Quotas are kept in bytes and written in the
 * largest unit that divides them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text;
using Devart.Shell;
using Devart.SytaTor.Security;
using Devart.SytaTor.Utils;

namespace Devart.SytaTor.DbObjects.Oracle
{
  /// <summary>
  /// An Oracle user (DBA_USERS, its quotas in DBA_TS_QUOTAS) with its grants; PUBLIC stands for
  /// every user, to which only privileges can be granted.
  /// </summary>
  public class OracleUser : OraclePrivilegeGroup
  {
    /// <summary>
    /// Quotas are in bytes; these divide them into K and M.
    /// </summary>
    private const decimal KByte = 1024;
    private const decimal MByte = 1024 * 1024;

    /// <summary>
    /// Quotas by tablespace, in bytes, a negative one meaning unlimited. The indexer gives null for
    /// a tablespace with no entry, which GetAlterStatements relies on.
    /// </summary>
    private TablespaceQuotaCollection tablespaceQuotas = new TablespaceQuotaCollection();

    public OracleUser(IIocContainer container, string name, IDataConnectionSupport connectionSupport, IServerInformation serverInformation)
      : base(container, name, connectionSupport, serverInformation)
    {
    }

    public override string ObjectType => "User";

    /// <summary>
    /// Empty rather than null when unset, so CREATE and ALTER skip the clause.
    /// </summary>
    public string DefaultTablespace { get; set; } = string.Empty;

    public string TemporaryTablespace { get; set; } = string.Empty;

    public string Profile { get; set; } = string.Empty;

    /// <summary>
    /// The user's default collation (12.2 on).
    /// </summary>
    public string Collation { get; set; } = string.Empty;

    /// <summary>
    /// A global user's name in the directory service.
    /// </summary>
    public string ExternalName { get; set; } = string.Empty;

    public bool PasswordExpired { get; set; }

    public bool AccountLocked { get; set; }

    /// <summary>
    /// ACCOUNT_STATUS as read; PasswordExpired and AccountLocked are derived from it on load but
    /// can be set on their own afterwards.
    /// </summary>
    public string AccountStatus { get; private set; }

    public DateTime? Created { get; private set; }

    public bool IsPublic => Name == "PUBLIC";

    public TablespaceQuotaCollection TablespaceQuotas => tablespaceQuotas;

    public override bool CanRolesBeDefault => true;

    /// <summary>
    /// A quota as the quota page shows it: none (0), unlimited (-1, as localValue too) or a size in
    /// the largest unit that divides it.
    /// </summary>
    public static void QuotaToParameters(decimal quota, out QuotaUnits units, out QuotaValue value, out decimal localValue)
    {
      units = QuotaUnits.Bytes;
      localValue = quota;
      if (quota < 0)
      {
        value = QuotaValue.Unlimited;
        return;
      }
      if (quota == 0)
      {
        value = QuotaValue.None;
        return;
      }
      // Example: 5242880 is 5 × 1048576, giving MBytes and 5; 3072 is 3 × 1024, giving KBytes and
      // 3; 1500 divides by neither and stays 1500 Bytes. For none and unlimited, localValue keeps
      // the quota unchanged.
      value = QuotaValue.Value;
      if (quota % MByte == 0)
      {
        units = QuotaUnits.MBytes;
        localValue = quota / MByte;
      }
      else if (quota % KByte == 0)
      {
        units = QuotaUnits.KBytes;
        localValue = quota / KByte;
      }
    }

    public override DbObject Clone()
    {
      // CopyPrivilegesTo brings over the grants; the properties follow, and the quota collection
      // goes through its own Clone.
      OracleUser clone = CopyPrivilegesTo(new OracleUser(Container, Name, ConnectionSupport, ServerInformation));
      clone.DefaultTablespace = DefaultTablespace;
      clone.TemporaryTablespace = TemporaryTablespace;
      clone.Profile = Profile;
      clone.Collation = Collation;
      clone.ExternalName = ExternalName;
      clone.PasswordExpired = PasswordExpired;
      clone.AccountLocked = AccountLocked;
      clone.AccountStatus = AccountStatus;
      clone.Created = Created;
      clone.tablespaceQuotas = tablespaceQuotas.Clone();
      return clone;
    }

    public override IList<string> GetCreateStatements()
    {
      var statements = new List<string>();
      // The IDENTIFIED clause comes straight after the name, before the other clauses.
      var text = new StringBuilder("CREATE USER " + Quote(Name) + " " + Identification());
      if (!string.IsNullOrEmpty(DefaultTablespace))
      {
        text.Append(" DEFAULT TABLESPACE " + Quote(DefaultTablespace));
      }
      if (!string.IsNullOrEmpty(TemporaryTablespace))
      {
        text.Append(" TEMPORARY TABLESPACE " + Quote(TemporaryTablespace));
      }
      foreach (TablespaceQuota quota in tablespaceQuotas)
      {
        // A zero quota is left out; unlimited and sized quotas each get a QUOTA clause.
        if (quota.Quota != 0)
        {
          text.Append(QuotaClause(quota.Tablespace, quota.Quota));
        }
      }
      if (!string.IsNullOrEmpty(Profile))
      {
        text.Append(" PROFILE " + Quote(Profile));
      }
      if (PasswordExpired)
      {
        text.Append(" PASSWORD EXPIRE");
      }
      if (AccountLocked)
      {
        text.Append(" ACCOUNT LOCK");
      }
      if (!string.IsNullOrEmpty(Collation))
      {
        // The collation is written as it stands, unlike the names, which go through Quote.
        text.Append(" DEFAULT COLLATION " + Collation);
      }
      statements.Add(text.ToString());
      AddGrantStatements(statements, null);
      return statements;
    }

    public override IList<string> GetAlterStatements(IDbObject original)
    {
      var before = original as OracleUser;
      if (IsNotCreated || before == null)
      {
        return GetCreateStatements();
      }
      var statements = new List<string>();
      var text = new StringBuilder();
      // Password authentication is set, or changed, only with a password.
      if (Authentication == Authentications.Password ? Password != null
        : Authentication != before.Authentication || (Authentication == Authentications.Global && Changed(ExternalName, before.ExternalName)))
      {
        text.Append(" " + Identification());
      }
      // Emptying a tablespace or profile writes nothing: only a new non-empty value is set.
      if (!string.IsNullOrEmpty(DefaultTablespace) && Changed(DefaultTablespace, before.DefaultTablespace))
      {
        text.Append(" DEFAULT TABLESPACE " + Quote(DefaultTablespace));
      }
      if (!string.IsNullOrEmpty(TemporaryTablespace) && Changed(TemporaryTablespace, before.TemporaryTablespace))
      {
        text.Append(" TEMPORARY TABLESPACE " + Quote(TemporaryTablespace));
      }
      foreach (TablespaceQuota quota in tablespaceQuotas)
      {
        // A quota that is new or has a different size gets a clause; a missing old quota counts as
        // 0.
        if (quota.Quota != (before.tablespaceQuotas[quota.Tablespace]?.Quota ?? 0))
        {
          text.Append(QuotaClause(quota.Tablespace, quota.Quota));
        }
      }
      // A quota gone from this state that was nonzero before is set back with QUOTA 0 ON the
      // tablespace.
      foreach (TablespaceQuota quota in before.tablespaceQuotas)
      {
        if (tablespaceQuotas[quota.Tablespace] == null && quota.Quota != 0)
        {
          text.Append(QuotaClause(quota.Tablespace, 0));
        }
      }
      if (!string.IsNullOrEmpty(Profile) && Changed(Profile, before.Profile))
      {
        text.Append(" PROFILE " + Quote(Profile));
      }
      // An expired password is only ever set here, never undone; a lock goes both ways.
      if (PasswordExpired && !before.PasswordExpired)
      {
        text.Append(" PASSWORD EXPIRE");
      }
      if (AccountLocked != before.AccountLocked)
      {
        text.Append(AccountLocked ? " ACCOUNT LOCK" : " ACCOUNT UNLOCK");
      }
      if (!string.IsNullOrEmpty(Collation) && Changed(Collation, before.Collation))
      {
        text.Append(" DEFAULT COLLATION " + Collation);
      }
      // Each clause starts with its own space and all of them join one ALTER USER; with none there
      // is no statement.
      if (text.Length > 0)
      {
        statements.Add("ALTER USER " + Quote(Name) + text);
      }
      // Grant changes relative to before follow, even when the user itself is unchanged.
      AddGrantStatements(statements, before);
      return statements;
    }

    public override string GetDropStatement()
    {
      // CASCADE drops the user's objects as well.
      return "DROP USER " + Quote(Name) + " CASCADE";
    }

    /// <summary>
    /// Takes the user's properties from a row of DBA_USERS (its columns by name, as the server's
    /// version has them).
    /// </summary>
    internal void ReadProperties(IDataRecord record)
    {
      AccountStatus = OracleDbObjectUtils.GetString(record, "ACCOUNT_STATUS");
      // Both flags are found by text, so a status such as EXPIRED & LOCKED sets both.
      PasswordExpired = AccountStatus != null && AccountStatus.Contains("EXPIRED");
      AccountLocked = AccountStatus != null && AccountStatus.Contains("LOCKED");
      DefaultTablespace = OracleDbObjectUtils.GetString(record, "DEFAULT_TABLESPACE") ?? string.Empty;
      TemporaryTablespace = OracleDbObjectUtils.GetString(record, "TEMPORARY_TABLESPACE") ?? string.Empty;
      Profile = OracleDbObjectUtils.GetString(record, "PROFILE") ?? string.Empty;
      ExternalName = OracleDbObjectUtils.GetString(record, "EXTERNAL_NAME") ?? string.Empty;
      Collation = OracleDbObjectUtils.GetString(record, "DEFAULT_COLLATION") ?? string.Empty;
      object created = OracleDbObjectUtils.GetValue(record, "CREATED");
      // A null CREATED leaves Created null.
      Created = created == null ? (DateTime?)null : Convert.ToDateTime(created, CultureInfo.InvariantCulture);
      // AUTHENTICATION_TYPE (11g on) or, before it, PASSWORD's EXTERNAL and GLOBAL markers.
      switch (OracleDbObjectUtils.GetString(record, "AUTHENTICATION_TYPE") ?? OracleDbObjectUtils.GetString(record, "PASSWORD"))
      {
        case "EXTERNAL":
          Authentication = Authentications.External;
          break;
        case "GLOBAL":
          Authentication = ServerInformation.IsPropertySupported("SupportsUserAuthentication") ? Authentications.Global : Authentications.Password;
          break;
        case "NONE":
          Authentication = Authentications.NotAuthenticated;
          break;
        default:
          Authentication = Authentications.Password;
          break;
      }
    }

    protected override Privilege CreateRolePrivilege(string role, bool adminOption, bool isDefault)
    {
      // Users can have default roles (CanRolesBeDefault), so each role grant carries IsDefault.
      return new OracleUserRolePrivilege(role, string.Empty, adminOption) { IsDefault = isDefault };
    }

    protected override void LoadInternal()
    {
      // PUBLIC is not looked up in DBA_USERS, so its properties stay as they are; quotas and
      // privileges are still loaded.
      if (!IsPublic)
      {
        QueryHelper.ExecuteReader(ConnectionSupport, "SELECT * FROM sys.dba_users WHERE USERNAME = :name", reader =>
        {
          if (reader.Read())
          {
            ReadProperties(reader);
          }
        }, null, ("name", Name));
      }
      // Cleared first so a reload replaces the quotas rather than adding to them.
      tablespaceQuotas.Clear();
      QueryHelper.ExecuteReader(ConnectionSupport, "SELECT TABLESPACE_NAME, MAX_BYTES FROM sys.dba_ts_quotas WHERE USERNAME = :name ORDER BY TABLESPACE_NAME", reader =>
      {
        while (reader.Read())
        {
          // MAX_BYTES is -1 for an unlimited quota, which QuotaToParameters reads as any negative
          // value.
          tablespaceQuotas.Add(new TablespaceQuota(reader.GetString(0), Convert.ToDecimal(reader.GetValue(1), CultureInfo.InvariantCulture)));
        }
      }, null, ("name", Name));
      LoadPrivileges();
    }

    private static bool Changed(string value, string original)
    {
      // Null and empty count as equal.
      return (value ?? string.Empty) != (original ?? string.Empty);
    }

    private string Identification()
    {
      switch (Authentication)
      {
        case Authentications.Password:
          // The password goes inside double quotes exactly as it stands.
          return "IDENTIFIED BY \"" + Password + "\"";
        case Authentications.External:
          return "IDENTIFIED EXTERNALLY";
        case Authentications.Global:
          // The external name goes inside single quotes after passing through DoubleStringQuote.
          return string.IsNullOrEmpty(ExternalName)
            ? "IDENTIFIED GLOBALLY"
            : "IDENTIFIED GLOBALLY AS '" + Container.Resolve<ISchemaObjectNameConverter>().DoubleStringQuote(ExternalName) + "'";
        // NotAuthenticated, and any other value, gives NO AUTHENTICATION.
        default:
          return "NO AUTHENTICATION";
      }
    }

    private string QuotaClause(string tablespace, decimal quota)
    {
      QuotaToParameters(quota, out QuotaUnits units, out QuotaValue value, out decimal localValue);
      // Example: 10485760 gives QUOTA 10M ON, 2048 gives 2K, 0 gives 0 and -1 gives UNLIMITED.
      string size = value == QuotaValue.Unlimited ? "UNLIMITED"
        : localValue.ToString(CultureInfo.InvariantCulture) + (units == QuotaUnits.MBytes ? "M" : units == QuotaUnits.KBytes ? "K" : string.Empty);
      return " QUOTA " + size + " ON " + Quote(tablespace);
    }
  }
}
