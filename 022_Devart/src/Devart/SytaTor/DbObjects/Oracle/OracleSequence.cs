/*
 * Scripts a sequence from its ALL_SEQUENCES row. Loading maps the catalog's values onto the
 * properties, turns the extreme limits back into "no limit", and takes LAST_NUMBER as the start,
 * so a recreated sequence does not restart from the beginning. CREATE spells out every option
 * explicitly. ALTER compares with the original and emits only the changed clauses in one
 * statement, or nothing when nothing changed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Devart.Shell;
using Devart.SytaTor.Utils;

namespace Devart.SytaTor.DbObjects.Oracle
{
  /// <summary>
  /// An Oracle sequence (ALL_SEQUENCES): CREATE SEQUENCE starting at the number it has come to.
  /// </summary>
  public class OracleSequence : DbObject
  {
    public OracleSequence(IIocContainer container, string owner, string name, IDataConnectionSupport connectionSupport, IServerInformation serverInformation)
      : base(container, name, connectionSupport, serverInformation)
    {
      Owner = owner;
    }

    public override string ObjectType => "Sequence";

    public override string FullName => Owner + "." + Name;

    /// <summary>
    /// The defaults of 1 remain when no catalog row is read.
    /// </summary>
    public decimal StartWith { get; set; } = 1;

    public decimal IncrementBy { get; set; } = 1;

    public decimal? MinValue { get; set; }

    public decimal? MaxValue { get; set; }

    /// <summary>
    /// The numbers kept in memory; 0 for NOCACHE.
    /// </summary>
    public decimal CacheSize { get; set; }

    public bool Cycle { get; set; }

    public bool Order { get; set; }

    public override DbObject Clone()
    {
      return CopyStateTo((OracleSequence)MemberwiseClone());
    }

    public override IList<string> GetCreateStatements()
    {
      return GetCreateStatements(null);
    }

    public override IList<string> GetCreateStatements(IOptionGroup options)
    {
      var ddl = new OracleDdlOptions(options, Container);
      // Every option is written in its set or unset form. For example, increment 1, no limits,
      // cache 20, no cycle and no order gives START WITH n INCREMENT BY 1 NOMINVALUE NOMAXVALUE
      // CACHE 20 NOCYCLE NOORDER. A cache size of 0 or 1 writes NOCACHE.
      string text = "CREATE SEQUENCE " + ddl.Name(Owner, Name) + " START WITH " + Number(StartWith) + " INCREMENT BY " + Number(IncrementBy)
        + (MinValue == null ? " NOMINVALUE" : " MINVALUE " + Number(MinValue.Value))
        + (MaxValue == null ? " NOMAXVALUE" : " MAXVALUE " + Number(MaxValue.Value))
        + (CacheSize > 1 ? " CACHE " + Number(CacheSize) : " NOCACHE") + (Cycle ? " CYCLE" : " NOCYCLE") + (Order ? " ORDER" : " NOORDER");
      return new List<string> { text };
    }

    /// <summary>
    /// The options changed (a sequence's number is not: it goes on from where it is).
    /// </summary>
    public override IList<string> GetAlterStatements(IDbObject original)
    {
      var before = original as OracleSequence;
      if (IsNotCreated || before == null)
      {
        return GetCreateStatements();
      }
      // No option group is passed, so the name is always formatted with the default DDL options.
      var ddl = new OracleDdlOptions(null, Container);
      // Each clause is added only when its value differs, and a change between null and a value
      // counts as a difference. For example, cache 20 before and 0 now, with everything else
      // equal, gives ALTER SEQUENCE name NOCACHE.
      string text = (IncrementBy != before.IncrementBy ? " INCREMENT BY " + Number(IncrementBy) : string.Empty)
        + (MinValue != before.MinValue ? (MinValue == null ? " NOMINVALUE" : " MINVALUE " + Number(MinValue.Value)) : string.Empty)
        + (MaxValue != before.MaxValue ? (MaxValue == null ? " NOMAXVALUE" : " MAXVALUE " + Number(MaxValue.Value)) : string.Empty)
        + (CacheSize != before.CacheSize ? (CacheSize > 1 ? " CACHE " + Number(CacheSize) : " NOCACHE") : string.Empty)
        + (Cycle != before.Cycle ? (Cycle ? " CYCLE" : " NOCYCLE") : string.Empty)
        + (Order != before.Order ? (Order ? " ORDER" : " NOORDER") : string.Empty);
      return text.Length == 0 ? new List<string>() : new List<string> { "ALTER SEQUENCE " + ddl.Name(Owner, Name) + text };
    }

    public override string GetDropStatement()
    {
      return GetDropStatements(null)[0];
    }

    public override IList<string> GetDropStatements(IOptionGroup options)
    {
      return new List<string> { "DROP SEQUENCE " + new OracleDdlOptions(options, Container).Name(Owner, Name) };
    }

    protected override void LoadInternal()
    {
      QueryHelper.ExecuteReader(ConnectionSupport, "SELECT MIN_VALUE, MAX_VALUE, INCREMENT_BY, CYCLE_FLAG, ORDER_FLAG, CACHE_SIZE, LAST_NUMBER"
        + " FROM ALL_SEQUENCES WHERE SEQUENCE_OWNER = :owner AND SEQUENCE_NAME = :name", reader =>
      {
        if (reader.Read())
        {
          // Nulls fall back to increment 1, cache 0 and start 1.
          IncrementBy = Decimal(reader, "INCREMENT_BY") ?? 1;
          MinValue = Decimal(reader, "MIN_VALUE");
          MaxValue = Decimal(reader, "MAX_VALUE");
          // The catalog's largest and smallest numbers are no limit (NOMAXVALUE, NOMINVALUE).
          if (MaxValue >= 1e27m)
          {
            // For example, a MAX_VALUE of 1e28 reads as no maximum, while 999999 keeps its value.
            // A null compares false and stays null.
            MaxValue = null;
          }
          if (MinValue <= -1e26m)
          {
            MinValue = null;
          }
          Cycle = OracleDbObjectUtils.GetString(reader, "CYCLE_FLAG") == "Y";
          Order = OracleDbObjectUtils.GetString(reader, "ORDER_FLAG") == "Y";
          CacheSize = Decimal(reader, "CACHE_SIZE") ?? 0;
          // LAST_NUMBER becomes START WITH, so the recreated sequence begins where the catalog
          // says the existing one has reached.
          StartWith = Decimal(reader, "LAST_NUMBER") ?? 1;
        }
      }, null, ("owner", Owner), ("name", Name));
    }

    private static decimal? Decimal(System.Data.IDataRecord record, string column)
    {
      object value = OracleDbObjectUtils.GetValue(record, column);
      return value == null ? (decimal?)null : Convert.ToDecimal(value, CultureInfo.InvariantCulture);
    }

    private static string Number(decimal value)
    {
      // The invariant culture keeps "." as the decimal point in the DDL on any machine; for
      // example, 1.5 prints as 1.5, never as 1,5.
      return value.ToString(CultureInfo.InvariantCulture);
    }
  }
}
