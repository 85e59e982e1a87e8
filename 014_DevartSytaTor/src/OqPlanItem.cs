using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Resources;
using System.Text;
using Devart.SytaTor.Oracle;
using Devart.Shell;

namespace Devart.SytaTor
{
  /// <summary>
  /// Represents a wrapper of a row in the plan table.
  /// </summary>
  internal class OqPlanItem
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="OqPlanItem"/> class.
    /// </summary>
    /// <param name="reader">The reader to read a row from.</param>
    public OqPlanItem(IDataReader reader)
    {
      // Only overflow is translated; a missing column or a DBNull in any field other than
      // parent_id throws from the reader unchanged.
      try
      {
        _id = reader.GetDecimal(reader.GetOrdinal("id"));
        // A root row has no parent, so -1 stands for "no parent" when building the tree.
        if (reader.IsDBNull(reader.GetOrdinal("parent_id")))
          _parentId = -1;
        else
          _parentId = reader.GetDecimal(reader.GetOrdinal("parent_id"));

        _cost = reader.GetDecimal(reader.GetOrdinal("cost"));
        _rows = reader.GetDecimal(reader.GetOrdinal("cardinality"));
        _bytes = reader.GetDecimal(reader.GetOrdinal("bytes"));
        _operation = reader.GetString(reader.GetOrdinal("operation"));
        _options = reader.GetString(reader.GetOrdinal("options"));
        _objectOwner = reader.GetString(reader.GetOrdinal("object_owner"));
        _objectName = reader.GetString(reader.GetOrdinal("object_name"));
        _optimizer = reader.GetString(reader.GetOrdinal("optimizer"));
        _partitionStart = reader.GetString(reader.GetOrdinal("partition_start"));
        _partitionStop = reader.GetString(reader.GetOrdinal("partition_stop"));
      }
      catch (OverflowException ex)
      {
        // Decimal overflow while reading a number is rewrapped as a MessageException so it reaches
        // the user as a message.
        throw new MessageException(ex.Message, ex);
      }

      // The key is built from operation and options, e.g. "TABLE ACCESS" and "FULL" give
      // "TableAccess_Full".
      _description = GetDescription(new string[] { _operation, _options });
      // The resource text may hold {0} and {1}, which are filled with the object owner and name.
      _description = String.Format(_description, _objectOwner, _objectName);
    }

    [Browsable(false)]
    [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "Object field..")]
    public string DisplayText
    {
      get
      {
        StringBuilder sb = new StringBuilder();
        // The owner and its dot are left out when the owner is empty, so a bare name has no
        // leading dot.
        if (_objectOwner.Length > 0)
          sb.Append(_objectOwner).Append('.');
        sb.Append(_objectName).Append(' ').Append(_operation);
        if (_options.Length > 0)
          sb.Append(' ').Append('(').Append(_options).Append(')');
        // Inactive items show no step, because they take no part in the numbered steps.
        if (IsInactive())
          sb.Append(" (Inactive)");
        else
          sb.Append(($" Step {_step} of {_itemCount}"));

        return sb.ToString();
      }
    }

    /// <summary>
    /// Gets the item description.
    /// </summary>
    /// <value>The description.</value>
    public string Description => _description;

    /// <summary>
    /// Gets the index of the image.
    /// </summary>
    /// <value>The index of the image.</value>
    public int ImageIndex
    {
      get
      {
        // Only these operations get their own image; every other operation shares the default.
        switch (_operation)
        {
          case "TABLE ACCESS":   return 1009;
          case "INDEX":   return 1018;
          case "FILTER":  return 1700;
          case "SELECT STATEMENT":  return 1903;
          case "UPDATE STATEMENT":  return 1905;
          case "INSERT STATEMENT":  return 1904;
          case "DELETE STATEMENT":  return 1906;
          default:  return 2100;
        }
      }
    }

    /// <summary>
    /// Returns the item operation.
    /// </summary>
    /// <value>The operation.</value>
    public string Name => _operation;

    /// <summary>
    /// Returns the database object owner.
    /// </summary>
    /// <value>The object owner.</value>
    public string ObjectOwner => _objectOwner;

    /// <summary>
    /// Returns the  database object name.
    /// </summary>
    /// <value>The name of the object.</value>
    public string ObjectName => _objectName;

    /// <summary>
    /// Returns the optimizer mode.
    /// </summary>
    /// <value>The optimizer mode.</value>
    public string OptimizerMode => _optimizer;

    /// <summary>
    /// Returns the operation options.
    /// </summary>
    /// <value>The options.</value>
    public string Options => _options;

    /// <summary>
    /// Gets the step the item is located at.
    /// </summary>
    /// <value>The step.</value>
    public int Step => _step;

    /// <summary>
    /// Gets the plan item id.
    /// </summary>
    public decimal GetId() => _id;

    /// <summary>
    /// Gets the id of the parent item.
    /// </summary>
    public decimal GetParentId() => _parentId;

    /// <summary>
    /// Gets the operation cost.
    /// </summary>
    /// <value>The cost.</value>
    public decimal Cost => _cost;

    /// <summary>
    /// Gets the starting partition number of a contiguous range of partitions in which a row was found
    /// </summary>
    public string PartitionStart => _partitionStart;

    /// <summary>
    /// Gets the ending partition number of a contiguous range of partitions in which a row was found
    /// </summary>
    public string PartitionStop => _partitionStop;

    /// <summary>
    /// Gets the number of bytes accessed by the operation or step.
    /// </summary>
    /// <value>The bytes.</value>
    public decimal Bytes => _bytes;

    /// <summary>
    /// Gets the number of rows accessed by the operation or step.
    /// </summary>
    /// <value>The rows.</value>
    public decimal Rows => _rows;

    /// <summary>
    /// Indicates whether the item is inactive for this execution plan.
    /// </summary>
    public bool IsInactive() => _isInactive;

    #region Methods

    /// <summary>
    /// Marks the item as an inactive
    /// </summary>
    /// <param name="inactive">if set to <c>true</c> item is inactive.</param>
    public void SetIsInactive(bool inactive)
    {
      _isInactive = inactive;
    }

    /// <summary>
    /// Sets the step the item is in.
    /// </summary>
    /// <param name="step">The step.</param>
    /// <param name="count">The total number of steps.</param>
    public void SetStep(int step, int count)
    {
      // The step and count only feed DisplayText, e.g. "Step 3 of 7".
      _step = step;
      _itemCount = count;
    }

    private static string GetDescription(string[] keywords)
    {
      StringBuilder sb = new StringBuilder();
      foreach (string keyword in keywords)
      {
        // Empty keywords are skipped, so an operation with no options yields a key with no
        // trailing part.
        if (keyword.Length != 0)
        {
          // Each word is title-cased and the words are joined with no space; a double space gives
          // an empty word, and word[0] then throws.
          string[] words = keyword.Split(' ');
          foreach (string word in words)
            sb.AppendFormat("{0}{1}", Char.ToUpper(word[0]), word.Substring(1).ToLower());
          sb.Append('_');
        }
      }

      // Drops the trailing underscore. If every keyword was empty, the length is 0 and ToString(0,
      // -1) throws.
      string sdesc = OraclePlanSR.ResourceManager.GetString(sb.ToString(0, sb.Length - 1));
      // A missing or empty resource falls back to the shared default description.
      if (sdesc != null && sdesc != String.Empty)
        return sdesc;
      return SR.DefaultPlanItemDescription;
    }
    #endregion  Methods

    #region Private Members

    private readonly decimal _id;
    private readonly decimal _parentId;
    private readonly decimal _cost;
    private readonly decimal _rows;
    private readonly decimal _bytes;

    private readonly string _operation;
    private readonly string _options;
    private readonly string _objectOwner;
    private readonly string _objectName;
    private readonly string _optimizer;
    private readonly string _partitionStart;
    private readonly string _partitionStop;

    private readonly string _description;

    /// <summary>
    /// These fields are set after construction, unlike the readonly values read from the row.
    /// </summary>
    private int _step;
    private int _itemCount;
    private bool _isInactive;
    #endregion
  }
}
