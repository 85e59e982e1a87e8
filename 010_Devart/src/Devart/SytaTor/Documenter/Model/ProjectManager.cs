using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Devart.Shell;

namespace Devart.SytaTor.Documenter.Model
{
	/// <summary>
	/// The documenter's project file (.ddoc, XML): its connections (each a name, provider and
	/// connection string), the document's options, the cover page, and what is included (uid and
	/// flag, as the strategy keeps them).
	/// </summary>
	public static class ProjectManager
	{
		/// <summary>
		/// Reads the project: its connections (the user's of the same connection string, else made,
		/// temporary unless keepConnections; the connection given takes the place of the saved one
		/// of its provider, under its name), options, cover page and strategy.
		/// </summary>
		public static void OpenProjectFile(string fileName, IIocContainer container, bool keepConnections, string name, DocumentationStrategy strategy,
			ref DataConnectionCollection connections, ref GenerationModel generationModel, IDataConnection dataConnection)
		{
			XElement project = XDocument.Load(fileName).Root;
			var service = ServiceManager.GetService<IDataConnectionService>();
			var list = new List<IDataConnection>();
			foreach (XElement saved in project.Elements("Connection"))
			{
				var model = new DataConnectionModel
				{
					Name = (string)saved.Attribute("Name"),
					Provider = Guid.Parse((string)saved.Attribute("Provider")),
					ConnectionString = (string)saved.Attribute("ConnectionString")
				};
				if (dataConnection != null && dataConnection.Provider == model.Provider)
				{
					model.ConnectionString = dataConnection.ConnectionSupport.ConnectionString;
				}
				list.Add(service.FirstOrDefault(c => c.Provider == model.Provider && c.ConnectionSupport.ConnectionString == model.ConnectionString)
					?? service.CreateConnection(model, !keepConnections));
			}
			XElement options = project.Element("GenerationOptions");
			var generationOptions = new GenerationOptions();
			if (options != null)
			{
				generationOptions.Path = (string)options.Attribute("Path");
				generationOptions.Output = (string)options.Attribute("Output");
				generationOptions.AppendTimestamp = (bool?)options.Attribute("AppendTimestamp") ?? true;
				generationOptions.FileFormat = (FileFormat)Enum.Parse(typeof(FileFormat), (string)options.Attribute("FileFormat") ?? nameof(FileFormat.Html));
			}
			connections = new DataConnectionCollection(list.Distinct(), generationOptions);
			XElement cover = project.Element("CoverPage");
			if (cover != null)
			{
				generationModel = new GenerationModel
				{
					Title = (string)cover.Attribute("Title"),
					Description = (string)cover.Attribute("Description"),
					Author = (string)cover.Attribute("Author"),
					Copyright = (string)cover.Attribute("Copyright"),
					CreatedDateFormat = (string)cover.Attribute("CreatedDateFormat"),
					TitleImage = (string)cover.Attribute("TitleImage"),
					EnableBreadcrumbs = (bool?)cover.Attribute("EnableBreadcrumbs") ?? true
				};
			}
			foreach (XElement entry in project.Elements("Strategy").Elements("Entry"))
				strategy.Add((string)entry.Attribute("Uid"), (bool)entry.Attribute("Included"));
		}

		/// <summary>
		/// Writes the project: the connections, options, cover page and strategy that
		/// OpenProjectFile reads.
		/// </summary>
		public static void SaveProjectFile(string fileName, DataConnectionCollection connections, GenerationModel generationModel, DocumentationStrategy strategy)
		{
			GenerationOptions options = connections.GenerationOptions;
			var project = new XElement("DocumenterProject",
				connections.Connections.Select(c => new XElement("Connection", new XAttribute("Name", c.Name), new XAttribute("Provider", c.Provider),
					new XAttribute("ConnectionString", c.ConnectionSupport.ConnectionString))),
				new XElement("GenerationOptions", new XAttribute("Path", options.Path ?? ""), new XAttribute("Output", options.Output ?? ""),
					new XAttribute("AppendTimestamp", options.AppendTimestamp), new XAttribute("FileFormat", options.FileFormat)),
				new XElement("CoverPage", new XAttribute("Title", generationModel.Title ?? ""), new XAttribute("Description", generationModel.Description ?? ""),
					new XAttribute("Author", generationModel.Author ?? ""), new XAttribute("Copyright", generationModel.Copyright ?? ""),
					new XAttribute("CreatedDateFormat", generationModel.CreatedDateFormat ?? ""), new XAttribute("TitleImage", generationModel.TitleImage ?? ""),
					new XAttribute("EnableBreadcrumbs", generationModel.EnableBreadcrumbs)),
				new XElement("Strategy", strategy.Select(e => new XElement("Entry", new XAttribute("Uid", e.Key), new XAttribute("Included", e.Value)))));
			new XDocument(project).Save(fileName);
		}

		/// <summary>
		/// Gives the target the saved cover page's values.
		/// </summary>
		public static void ApplyGenerationModel(GenerationModel target, GenerationModel source)
		{
			target.Title = source.Title;
			target.Description = source.Description;
			target.Author = source.Author;
			target.Copyright = source.Copyright;
			target.CreatedDateFormat = source.CreatedDateFormat;
			target.TitleImage = source.TitleImage;
			target.EnableBreadcrumbs = source.EnableBreadcrumbs;
		}
	}
}
