/*
 * Saves a SchemaExportTemplate to an XML project and fills a template back from one. Save writes
 * the connection's name, provider and connection string, the database, IncludeData, each object's
 * type, owner and name, and every option whose value is not null, converted with the invariant
 * culture. Load first obtains a live connection through connect, because objects are looked up on
 * that connection with services from its provider's container; options are applied last.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Xml.Linq;
using Devart.Shell;
using Devart.Shell.Common.OptionGroup;
using Devart.SytaTor.SqlSearch.Provider;

namespace Devart.SytaTor.SchemaTools
{
	/// <summary>
	/// A schema export project: the template's connection, database, whether it takes the data, its
	/// objects (by type, owner and name) and its options, as XML.
	/// </summary>
	public static class SchemaExportProjectFile
	{
		public static void Save(SchemaExportTemplate template, string path)
		{
			// Options must be an OptionGroupBase; OptionGroupInfo.FromType lists the options of
			// its concrete type.
			var options = (OptionGroupBase)template.Options;
			// A null owner or connection name is written as an empty attribute, since XAttribute
			// rejects null. Load turns an empty owner back into null, but keeps an empty
			// connection name. Invariant conversion makes, for example, a double 1.5 round-trip as
			// "1.5" in any locale.
			new XElement("SchemaExportProject",
				new XElement("Connection", new XAttribute("Name", template.DataConnectionModel.Name ?? string.Empty), new XAttribute("Provider", template.DataConnectionModel.Provider), template.DataConnectionModel.ConnectionString),
				new XElement("Database", template.Database),
				new XElement("IncludeData", template.IncludeData),
				new XElement("Objects", template.Objects.Select(o => new XElement("Object", new XAttribute("Type", o.ObjectType), new XAttribute("Owner", o.Owner ?? string.Empty), new XAttribute("Name", o.Name)))),
				new XElement("Options", OptionGroupInfo.FromType(options.GetType()).Options.Where(o => options.GetValue(o.Id) != null)
					.Select(o => new XElement("Option", new XAttribute("Name", o.Id), TypeDescriptor.GetConverter(o.Type).ConvertToInvariantString(options.GetValue(o.Id))))))
				.Save(path);
		}

		/// <summary>
		/// Fills the template from the project; its objects are read on the connection that connect
		/// gives for the project's one.
		/// </summary>
		public static void Load(SchemaExportTemplate template, string path, Func<DataConnectionModel, IDataConnectionSupport> connect)
		{
			XElement project = XElement.Load(path);
			XElement connection = project.Element("Connection");
			// A project without a Connection element throws here. The (Guid) cast throws if
			// Provider is missing, while (string) yields null.
			IDataConnectionSupport connectionSupport = connect(new DataConnectionModel { Name = (string)connection.Attribute("Name"), Provider = (Guid)connection.Attribute("Provider"), ConnectionString = connection.Value });
			template.Database = (string)project.Element("Database");
			// A missing IncludeData element makes the (bool) cast throw ArgumentNullException.
			template.IncludeData = (bool)project.Element("IncludeData");
			// The container comes from the provider of the connection that connect returned.
			IIocContainer container = ServiceManager.GetContainer(connectionSupport.Provider);
			var converter = container.Resolve<ISchemaObjectNameConverter>();
			// ToList looks every object up now, on the connection just obtained, instead of lazily
			// later.
			template.Objects = project.Element("Objects").Elements("Object")
				.Select(o => container.Resolve<IDbObjectProvider>().GetObject(connectionSupport, new DbObjectInfo(NullIfEmpty((string)o.Attribute("Owner")), null, (string)o.Attribute("Name"), (string)o.Attribute("Type"), null, null, converter)))
				.ToList();
			var options = (OptionGroupBase)template.Options;
			foreach (OptionInfo option in OptionGroupInfo.FromType(options.GetType()).Options)
			{
				// Each option is searched linearly. If a name repeats, the first element wins;
				// options absent from the file keep the template's current values.
				XElement value = project.Element("Options").Elements("Option").FirstOrDefault(e => (string)e.Attribute("Name") == option.Id);
				if (value != null)
				{
					options.SetValue(option.Id, TypeDescriptor.GetConverter(option.Type).ConvertFromInvariantString(value.Value));
				}
			}
		}

		private static string NullIfEmpty(string value) => string.IsNullOrEmpty(value) ? null : value;
	}
}
