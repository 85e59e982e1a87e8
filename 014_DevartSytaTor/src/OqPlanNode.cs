using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Xml;
using Devart.ComponentModel;

namespace Devart.SytaTor
{
  /// <summary>
  /// An Oracle plan node
  /// </summary>
  internal class OqPlanNode
  {
    #region Instance Members

    /// <summary>
    /// Creates list of plan nodes
    /// </summary>
    /// <param name="document"></param>
    public static List<OqPlanNode> Load(XmlDocument document)
    {
      #region Input Validation

      Argument.VerifyNotNull(document, "document");

      #endregion // Input Validation

      List<OqPlanNode> nodes = new List<OqPlanNode>();
      // Only row elements under display_map are read, one node per row, in document order.
      foreach (XmlElement nElm in document.SelectNodes("/*/display_map/row"))
        nodes.Add(new OqPlanNode(nElm));
      return nodes;
    }

    private OqPlanNode(XmlElement node)
    {
      int intValue;
      // A missing or non-numeric attribute leaves the default: id 0, active.
      if (int.TryParse(node.SelectSingleNode("@op")?.Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out intValue))
        _id = intValue;
      // Any positive skp value marks the node as skipped in the plan.
      if (int.TryParse(node.SelectSingleNode("@skp")?.Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out intValue))
        _isInactive = intValue > 0;
    }

    /// <summary>
    /// Gets the ID
    /// </summary>
    public int Id => _id;

    /// <summary>
    /// Indicates whether the node is skipped in the plan
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "bool", Justification = "'booliness can be accepted'.")]
    public bool IsInactive => _isInactive;

    #endregion  Instance Members

    #region Private Members

    private int _id;
    private bool _isInactive;

    #endregion  Private Members
  }
}
