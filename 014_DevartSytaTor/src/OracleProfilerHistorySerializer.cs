/*
 * Extends the shared profiler history serializer for Oracle results. The constructor registers
 * column types so the timing columns load as decimal, ImageIndex as int and Disabled as bool.
 * Loading hides the helper columns of plan tables. Server-output extended properties round-trip
 * through a "PropertiesRow" element that holds one child per property, so an "Error" entry
 * survives saving and reloading.
 */
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Xml;
using Devart.ComponentModel;
using Devart.SytaTor.QueryProfiler;
using Devart.Shell;

namespace Devart.SytaTor
{
  internal class OracleProfilerHistorySerializer : SqlProfilerHistorySerializer
  {
    /// <summary>
    /// The types are registered in the constructor so the mapping is in place before any element is
    /// loaded.
    /// </summary>
    public OracleProfilerHistorySerializer(IIocContainer container) : base(container)
    {
      columnTypesByName.Add(ProviderSR.ExecutionTime, typeof(decimal));
      columnTypesByName.Add(ProviderSR.FetchTime, typeof(decimal));
      columnTypesByName.Add(ProviderSR.TotalExecutionTime, typeof(decimal));
      columnTypesByName.Add("ImageIndex", typeof(int));
      columnTypesByName.Add("Disabled", typeof(bool));
    }

    protected override ProfilerElement LoadProfilerElement(XmlNode node)
    {
      ProfilerElement element = base.LoadProfilerElement(node);
      if (element.ElementType == ProfilerElementType.QueryPlan)
      {
        DataTable planTable = element.Data as DataTable;
        if (planTable != null)
        {
          // The columns are looked up by name, so a loaded plan table is expected to contain all
          // three. Hidden mapping keeps them out of the XML column output while the rows still
          // carry the values the control reads.
          planTable.Columns["ImageIndex"].ColumnMapping = System.Data.MappingType.Hidden;
          planTable.Columns["Description"].ColumnMapping = MappingType.Hidden;
          planTable.Columns["Disabled"].ColumnMapping = MappingType.Hidden;
        }
      }
      else if (element.ElementType == ProfilerElementType.ServerOutput)
      {
        DataTable outputTable = element.Data as DataTable;
        if (outputTable != null)
        {
          XmlNodeList properties = node.SelectNodes("PropertiesRow");
          foreach (XmlNode propertiesNode in properties)
          {
            // Values come back as InnerText strings, whatever type they had when saved. Add throws
            // if a key is already present in ExtendedProperties.
            foreach (XmlNode propertyNode in propertiesNode.ChildNodes)
              outputTable.ExtendedProperties.Add(propertyNode.Name, propertyNode.InnerText);
          }
        }
      }
      return element;
    }

    protected override void SaveProfilerElement(XmlWriter writer, ProfilerElement element)
    {
      base.SaveProfilerElement(writer, element);      
      if (element.ElementType == ProfilerElementType.ServerOutput)
      {
        // A direct cast: server-output elements reaching this point are expected to hold a
        // DataTable.
        DataTable outputTable = (DataTable) element.Data;
        if (outputTable.ExtendedProperties.Count > 0)
        {
          writer.WriteStartElement("PropertiesRow");
          foreach (object propName in outputTable.ExtendedProperties.Keys)
          {
            // Each key's ToString becomes an element name, so property keys must be valid XML
            // names to be written.
            writer.WriteStartElement(propName.ToString());
            writer.WriteValue(outputTable.ExtendedProperties[propName]);
            writer.WriteEndElement();
          }
          writer.WriteEndElement();
        }
      }
    }

  }
}
