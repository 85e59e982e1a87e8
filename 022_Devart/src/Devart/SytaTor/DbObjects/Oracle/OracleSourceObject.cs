using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using Devart.Shell;
using Devart.SytaTor.Utils;

namespace Devart.SytaTor.DbObjects.Oracle
{
  /// <summary>
  /// Stored code: a procedure, function, package, package body, trigger, type or type body, as
  /// its source lines are in ALL_SOURCE; CREATE is its source after its name, qualified as the
  /// options have it. A package or type is scripted with its body when the options include bodies.
  /// </summary>
  public class OracleSourceObject : DbObject
  {
    private static readonly Dictionary<string, string> SourceTypes = new Dictionary<string, string>
    {
      { "Procedure", "PROCEDURE" }, { "Function", "FUNCTION" }, { "Package", "PACKAGE" }, { "PackageBody", "PACKAGE BODY" },
      { "Trigger", "TRIGGER" }, { "ObjectType", "TYPE" }, { "TypeBody", "TYPE BODY" }
    };

    private static readonly Regex Header = new Regex(@"^\s*(?<kind>PROCEDURE|FUNCTION|PACKAGE\s+BODY|PACKAGE|TRIGGER|TYPE\s+BODY|TYPE)\s+(?:(?:""[^""]+""|[\w$#]+)\s*\.\s*)?(?:""[^""]+""|[\w$#]+)",
      RegexOptions.IgnoreCase);

    private readonly string objectType;

    public OracleSourceObject(IIocContainer container, string owner, string name, string objectType, IDataConnectionSupport connectionSupport, IServerInformation serverInformation)
      : base(container, name, connectionSupport, serverInformation)
    {
      Owner = owner;
      this.objectType = objectType;
    }

    /// <summary>
    /// Whether the type ("Procedure", "PackageBody", …) is one of stored code.
    /// </summary>
    public static bool IsSourceType(string objectType)
    {
      return SourceTypes.ContainsKey(objectType);
    }

    /// <summary>
    /// The catalog's name of the type (ALL_SOURCE.TYPE, ALL_OBJECTS.OBJECT_TYPE): "PACKAGE BODY".
    /// </summary>
    public static string GetCatalogType(string objectType)
    {
      return SourceTypes[objectType];
    }

    public override string ObjectType => objectType;

    public override string FullName => Owner + "." + Name;

    /// <summary>
    /// The source as ALL_SOURCE keeps it ("PROCEDURE add_job (…) AS …").
    /// </summary>
    public string Source { get; set; }

    /// <summary>
    /// A package's or type's body; null when it has none (or for other code).
    /// </summary>
    public OracleSourceObject Body { get; set; }

    public override DbObject Clone()
    {
      return CopyStateTo(new OracleSourceObject(Container, Owner, Name, objectType, ConnectionSupport, ServerInformation) { Source = Source, Body = Body });
    }

    public override IList<string> GetCreateStatements()
    {
      return GetCreateStatements(null);
    }

    public override IList<string> GetCreateStatements(IOptionGroup options)
    {
      var ddl = new OracleDdlOptions(options, Container);
      var statements = new List<string>();
      if (!string.IsNullOrEmpty(Source))
      {
        string source = Header.Replace(OracleSourceObjectUtils.NormalizeSources(Source).TrimEnd(), m => Regex.Replace(m.Groups["kind"].Value.ToUpperInvariant(), @"\s+", " ") + " " + ddl.Name(Owner, Name), 1);
        statements.Add("CREATE " + (ddl.CreateOrReplace ? "OR REPLACE " : string.Empty) + source);
      }
      if (Body != null && ddl.Bodies)
      {
        statements.AddRange(Body.GetCreateStatements(options));
      }
      return statements;
    }

    /// <summary>
    /// Code is changed by making it again.
    /// </summary>
    public override IList<string> GetAlterStatements(IDbObject original)
    {
      return GetCreateStatements();
    }

    public override string GetDropStatement()
    {
      return GetDropStatements(null)[0];
    }

    public override IList<string> GetDropStatements(IOptionGroup options)
    {
      return new List<string> { "DROP " + SourceTypes[objectType] + " " + new OracleDdlOptions(options, Container).Name(Owner, Name) };
    }

    protected override void LoadInternal()
    {
      var text = new StringBuilder();
      QueryHelper.ExecuteReader(ConnectionSupport, "SELECT TEXT FROM ALL_SOURCE WHERE OWNER = :owner AND NAME = :name AND TYPE = :type ORDER BY LINE", reader =>
      {
        while (reader.Read())
        {
          text.Append(reader.GetString(0));
        }
      }, null, ("owner", Owner), ("name", Name), ("type", SourceTypes[objectType]));
      Source = text.Length == 0 ? null : text.ToString();
      if (objectType == "Package" || objectType == "ObjectType")
      {
        var body = new OracleSourceObject(Container, Owner, Name, objectType == "Package" ? "PackageBody" : "TypeBody", ConnectionSupport, ServerInformation);
        body.Load();
        Body = body.Source == null ? null : body;
      }
    }
  }
}
