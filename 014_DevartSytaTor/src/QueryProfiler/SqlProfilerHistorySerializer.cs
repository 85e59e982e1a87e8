/*
 * Writes profiler history to an XML file and reads it back into the same shapes. Save walks each
 * run and writes its scalar fields as attributes of a Run element, its properties table as
 * Property elements, and each result through SaveProfilerElement. Load reverses that, rebuilding
 * each result in LoadProfilerElement. Every value passes through invariant-culture text, and
 * ReadValue turns it back into a typed value only for names listed in columnTypesByName, so save
 * and load must agree on column and property names. A derived class can change how a result's
 * table is written and read by overriding the two virtual element methods.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Xml;
using Devart.Shell;

namespace Devart.SytaTor.QueryProfiler
{
  /// <summary>
  /// Saves profiled runs to an XML file and loads them back: a Run element each (query, date,
  /// total time, server version) with its Properties and an Element for each result, whose table
  /// is written as its Column names and a Row of values each. A loaded value is of the type that
  /// columnTypesByName gives for its column (a property's, for its name), else a string.
  /// </summary>
  public class SqlProfilerHistorySerializer
  {
    /// <summary>
    /// Nothing in this class adds entries, so unless a derived class fills it, every loaded
    /// property value and column is a string. The same map serves both column names and property
    /// names.
    /// </summary>
    protected readonly Dictionary<string, Type> columnTypesByName = new Dictionary<string, Type>();

    public SqlProfilerHistorySerializer(IIocContainer container)
    {
      Container = container;
    }

    /// <summary>
    /// The provider's container.
    /// </summary>
    protected IIocContainer Container { get; }

    public void Save(string fileName, IEnumerable<ProfilerHistoryElement> history)
    {
      using (XmlWriter writer = XmlWriter.Create(fileName, new XmlWriterSettings { Indent = true }))
      {
        writer.WriteStartElement("ProfilerHistory");
        foreach (ProfilerHistoryElement run in history)
        {
          writer.WriteStartElement("Run");
          writer.WriteAttributeString("Query", run.QueryText);
          // RoundtripKind keeps the DateTimeKind, and Load uses the same mode, so a UTC time comes
          // back as UTC instead of being shifted to local time.
          writer.WriteAttributeString("Date", XmlConvert.ToString(run.Date, XmlDateTimeSerializationMode.RoundtripKind));
          writer.WriteAttributeString("TotalTime", XmlConvert.ToString(run.TotalTime));
          writer.WriteAttributeString("ServerVersion", XmlConvert.ToString(run.ServerVersionNumber));
          writer.WriteStartElement("Properties");
          // Properties is cast to a DataTable and read by position: column 0 is taken as the name
          // and column 1 as the value, whatever the columns are called.
          foreach (DataRow row in ((DataTable) run.Properties).Rows)
          {
            writer.WriteStartElement("Property");
            writer.WriteAttributeString("Name", Convert.ToString(row[0], CultureInfo.InvariantCulture));
            // Invariant culture makes 1.5 always write as "1.5", which matches the invariant parse
            // in ReadValue whatever the machine's culture.
            writer.WriteString(Convert.ToString(row[1], CultureInfo.InvariantCulture));
            writer.WriteEndElement();
          }
          writer.WriteEndElement();
          foreach (ProfilerElement element in run.Elements)
          {
            writer.WriteStartElement("Element");
            // The enum member's name is written, so LoadProfilerElement's Enum.Parse needs a
            // member of that same name; renaming a ProfilerElementType member makes earlier files
            // fail to load.
            writer.WriteAttributeString("Type", element.ElementType.ToString());
            SaveProfilerElement(writer, element);
            writer.WriteEndElement();
          }
          writer.WriteEndElement();
        }
        writer.WriteEndElement();
      }
    }

    public IList<ProfilerHistoryElement> Load(string fileName)
    {
      XmlDocument document = new XmlDocument();
      document.Load(fileName);
      List<ProfilerHistoryElement> history = new List<ProfilerHistoryElement>();
      // Each Run must carry Date, TotalTime and ServerVersion in XmlConvert's format, or the
      // conversions below throw and the whole Load fails with no partial result.
      foreach (XmlElement run in document.SelectNodes("/ProfilerHistory/Run"))
      {
        DataTable properties = new DataTable("Properties");
        properties.Columns.Add("Name", typeof (string));
        properties.Columns.Add("Value", typeof (object));
        foreach (XmlElement property in run.SelectNodes("Properties/Property"))
          properties.Rows.Add(property.GetAttribute("Name"), ReadValue(property.GetAttribute("Name"), property.InnerText));
        List<IQueryProfilerElement> elements = run.SelectNodes("Element").Cast<XmlNode>().Select(e => (IQueryProfilerElement) LoadProfilerElement(e)).ToList();
        history.Add(new ProfilerHistoryElement(run.GetAttribute("Query"), XmlConvert.ToDateTime(run.GetAttribute("Date"), XmlDateTimeSerializationMode.RoundtripKind),
          XmlConvert.ToSingle(run.GetAttribute("TotalTime")), properties, elements)
        {
          ServerVersionNumber = XmlConvert.ToInt32(run.GetAttribute("ServerVersion"))
        });
      }
      return history;
    }

    protected virtual ProfilerElement LoadProfilerElement(XmlNode node)
    {
      // Enum.Parse is case-sensitive here and throws on a name that is not a member.
      ProfilerElementType elementType = (ProfilerElementType) Enum.Parse(typeof (ProfilerElementType), node.Attributes["Type"].Value);
      DataTable table = new DataTable(elementType.ToString());
      foreach (XmlElement column in node.SelectNodes("Column"))
      {
        string name = column.GetAttribute("Name");
        // All columns are created before any row, so each value element in a Row must name one of
        // these columns or the assignment below throws.
        table.Columns.Add(name, columnTypesByName.TryGetValue(name, out Type type) ? type : typeof (string));
      }
      foreach (XmlElement row in node.SelectNodes("Row"))
      {
        DataRow dataRow = table.NewRow();
        // Only the elements present are set; a value left out because it was null on save stays
        // DBNull, the default of a new row.
        foreach (XmlElement value in row.ChildNodes.OfType<XmlElement>())
        {
          // DecodeName undoes the EncodeLocalName done on save, e.g. Start_x0020_Time becomes
          // "Start Time" again, so the column lookup matches.
          string name = XmlConvert.DecodeName(value.LocalName);
          dataRow[name] = ReadValue(name, value.InnerText);
        }
        table.Rows.Add(dataRow);
      }
      return new ProfilerElement(elementType, table);
    }

    /// <summary>
    /// Writes the result's table into its Element: the Column names, then a Row each, with an
    /// element (named as its column) for each value that isn't null.
    /// </summary>
    protected virtual void SaveProfilerElement(XmlWriter writer, ProfilerElement element)
    {
      DataTable table = (DataTable) element.Data;
      foreach (DataColumn column in table.Columns)
      {
        writer.WriteStartElement("Column");
        writer.WriteAttributeString("Name", column.ColumnName);
        writer.WriteEndElement();
      }
      foreach (DataRow row in table.Rows)
      {
        writer.WriteStartElement("Row");
        foreach (DataColumn column in table.Columns)
        {
          // Null values are left out rather than written empty, so on load they come back as
          // DBNull instead of an empty text.
          if (!row.IsNull(column))
            writer.WriteElementString(XmlConvert.EncodeLocalName(column.ColumnName), Convert.ToString(row[column], CultureInfo.InvariantCulture));
        }
        writer.WriteEndElement();
      }
    }

    private object ReadValue(string name, string text)
    {
      if (!columnTypesByName.TryGetValue(name, out Type type))
        return text;
      // With typeof(double) mapped to a name, the text "1.5" becomes the double 1.5; text that
      // does not parse as the mapped type throws.
      return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }
  }
}
