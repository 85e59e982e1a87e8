using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Devart.Shell;
using Devart.SytaTor.Utils;

namespace Devart.SytaTor.DbObjects.Oracle
{
  /// <summary>
  /// An Oracle profile's limits as the catalog gives them (DBA_PROFILES: a row a resource), each a
  /// text: a number, DEFAULT, UNLIMITED, or for the verify function a function's name or NULL.
  /// </summary>
  public class OracleProfile : DbObject
  {
    public static string defaultValue = "DEFAULT";

    public static string unlimitedValue = "UNLIMITED";

    /// <summary>
    /// The resources in the order DDL lists them.
    /// </summary>
    private static readonly string[] Resources =
    {
      "COMPOSITE_LIMIT", "SESSIONS_PER_USER", "CPU_PER_SESSION", "CPU_PER_CALL", "LOGICAL_READS_PER_SESSION", "LOGICAL_READS_PER_CALL",
      "IDLE_TIME", "CONNECT_TIME", "PRIVATE_SGA", "FAILED_LOGIN_ATTEMPTS", "PASSWORD_LIFE_TIME", "PASSWORD_REUSE_TIME", "PASSWORD_REUSE_MAX",
      "PASSWORD_VERIFY_FUNCTION", "PASSWORD_LOCK_TIME", "PASSWORD_GRACE_TIME"
    };

    /// <summary>
    /// The password limits given in days.
    /// </summary>
    private static readonly string[] Days = { "PASSWORD_LIFE_TIME", "PASSWORD_REUSE_TIME", "PASSWORD_LOCK_TIME", "PASSWORD_GRACE_TIME" };

    private Dictionary<string, string> limits = Resources.ToDictionary(resource => resource, resource => defaultValue);

    public OracleProfile(IIocContainer container, string name, IDataConnectionSupport connectionSupport, IServerInformation serverInformation)
      : base(container, name, connectionSupport, serverInformation)
    {
    }

    public override string ObjectType => "Profile";

    public string CompositeLimit { get => limits["COMPOSITE_LIMIT"]; set => limits["COMPOSITE_LIMIT"] = value; }

    public string SessionsPerUser { get => limits["SESSIONS_PER_USER"]; set => limits["SESSIONS_PER_USER"] = value; }

    public string CpuPerSession { get => limits["CPU_PER_SESSION"]; set => limits["CPU_PER_SESSION"] = value; }

    public string CpuPerCall { get => limits["CPU_PER_CALL"]; set => limits["CPU_PER_CALL"] = value; }

    public string LogicalReadsPerSession { get => limits["LOGICAL_READS_PER_SESSION"]; set => limits["LOGICAL_READS_PER_SESSION"] = value; }

    public string LogicalReadsPerCall { get => limits["LOGICAL_READS_PER_CALL"]; set => limits["LOGICAL_READS_PER_CALL"] = value; }

    public string IdleTime { get => limits["IDLE_TIME"]; set => limits["IDLE_TIME"] = value; }

    public string ConnectTime { get => limits["CONNECT_TIME"]; set => limits["CONNECT_TIME"] = value; }

    public string PrivateSga { get => limits["PRIVATE_SGA"]; set => limits["PRIVATE_SGA"] = value; }

    public string FailedLoginAttempts { get => limits["FAILED_LOGIN_ATTEMPTS"]; set => limits["FAILED_LOGIN_ATTEMPTS"] = value; }

    public string PasswordLifeTime { get => limits["PASSWORD_LIFE_TIME"]; set => limits["PASSWORD_LIFE_TIME"] = value; }

    public string PasswordReuseTime { get => limits["PASSWORD_REUSE_TIME"]; set => limits["PASSWORD_REUSE_TIME"] = value; }

    public string PasswordReuseMax { get => limits["PASSWORD_REUSE_MAX"]; set => limits["PASSWORD_REUSE_MAX"] = value; }

    public string PasswordVerifyFunction { get => limits["PASSWORD_VERIFY_FUNCTION"]; set => limits["PASSWORD_VERIFY_FUNCTION"] = value; }

    public string PasswordLockTime { get => limits["PASSWORD_LOCK_TIME"]; set => limits["PASSWORD_LOCK_TIME"] = value; }

    public string PasswordGraceTime { get => limits["PASSWORD_GRACE_TIME"]; set => limits["PASSWORD_GRACE_TIME"] = value; }

    /// <summary>
    /// A password limit in days: a number as written with no trailing zeros ("0.5" for
    /// ".500000000"); UNLIMITED, DEFAULT and the like as they are.
    /// </summary>
    public static string GetCorrectPasswordValue(IServerInformation serverInformation, string value)
    {
      if (!decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out decimal days))
      {
        return value;
      }
      return (days / 1.000000000000000000000000000000000m).ToString(CultureInfo.InvariantCulture);
    }

    public override DbObject Clone()
    {
      var clone = new OracleProfile(Container, Name, ConnectionSupport, ServerInformation);
      clone.limits = new Dictionary<string, string>(limits);
      return CopyStateTo(clone);
    }

    /// <summary>
    /// CREATE PROFILE with every limit that isn't DEFAULT (one DEFAULT when all are).
    /// </summary>
    public override IList<string> GetCreateStatements()
    {
      List<string> set = Resources.Where(resource => !string.Equals(limits[resource], defaultValue, System.StringComparison.OrdinalIgnoreCase)).ToList();
      string text = set.Count == 0 ? " SESSIONS_PER_USER " + defaultValue : Limits(set);
      return new List<string> { "CREATE PROFILE " + OracleDbObjectUtils.Quote(Container, Name) + " LIMIT" + text };
    }

    public override IList<string> GetAlterStatements(IDbObject original)
    {
      var before = original as OracleProfile;
      if (IsNotCreated || before == null)
      {
        return GetCreateStatements();
      }
      List<string> changed = Resources.Where(resource => (limits[resource] ?? string.Empty) != (before.limits[resource] ?? string.Empty)).ToList();
      var statements = new List<string>();
      if (changed.Count > 0)
      {
        statements.Add("ALTER PROFILE " + OracleDbObjectUtils.Quote(Container, Name) + " LIMIT" + Limits(changed));
      }
      return statements;
    }

    public override string GetDropStatement()
    {
      return "DROP PROFILE " + OracleDbObjectUtils.Quote(Container, Name) + " CASCADE";
    }

    /// <summary>
    /// Takes a limit from a row of DBA_PROFILES; the password limits in days as GetCorrectPasswordValue
    /// gives them.
    /// </summary>
    internal void ReadLimit(string resource, string limit)
    {
      if (limits.ContainsKey(resource))
      {
        limits[resource] = Days.Contains(resource) ? GetCorrectPasswordValue(ServerInformation, limit) : limit;
      }
    }

    protected override void LoadInternal()
    {
      QueryHelper.ExecuteReader(ConnectionSupport, "SELECT RESOURCE_NAME, \"LIMIT\" FROM sys.dba_profiles WHERE PROFILE = :name", reader =>
      {
        while (reader.Read())
        {
          ReadLimit(reader.GetString(0), reader.IsDBNull(1) ? null : reader.GetString(1));
        }
      }, null, ("name", Name));
    }

    private string Limits(IEnumerable<string> resources)
    {
      return string.Concat(resources.Select(resource => " " + resource + " " + LimitValue(resource)));
    }

    /// <summary>
    /// The limit as DDL writes it: the verify function as a name (NULL and DEFAULT as they are),
    /// the others as they are.
    /// </summary>
    private string LimitValue(string resource)
    {
      string value = limits[resource];
      if (resource != "PASSWORD_VERIFY_FUNCTION" || string.Equals(value, "NULL", System.StringComparison.OrdinalIgnoreCase)
        || string.Equals(value, defaultValue, System.StringComparison.OrdinalIgnoreCase))
      {
        return value;
      }
      ISchemaObjectNameConverter converter = Container.Resolve<ISchemaObjectNameConverter>();
      return converter.Build(converter.IsQuoted(value) ? value : value.ToUpperInvariant());
    }
  }
}
