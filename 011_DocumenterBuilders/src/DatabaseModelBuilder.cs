using System.Collections.Generic;
using System.Linq;
using Devart.SytaTor;
using Devart.SytaTor.Documenter;
using Devart.SytaTor.Oracle;

namespace DocumenterBuilders
{
	/// <summary>
	/// Builds the "Database" documentation entry of an Oracle schema: a section (a collection of
	/// entries with pages of their own) for each kind of object it holds, each entry made by the
	/// provider's builder of its kind; then the entries' links to each other (BuildDependencies of
	/// their builders, with the entries by kind).
	/// </summary>
	internal class DatabaseModelBuilder : IModelBuilder, IEmptyModelBuilder
	{
		/// <summary>
		/// The sections, in the document's order: the section's name and the kinds in it.
		/// </summary>
		private static readonly (string Name, DbObjectType Type)[] Sections =
		{
			("Tables", DbObjectType.Table),
			("Views", DbObjectType.View),
			("MaterializedViews", DbObjectType.MaterializedView),
			("MaterializedViewLogs", DbObjectType.MaterializedViewLog),
			("Procedures", DbObjectType.Procedure),
			("Functions", DbObjectType.Function),
			("Packages", DbObjectType.Package),
			("Triggers", DbObjectType.Trigger),
			("Types", DbObjectType.ObjectType | DbObjectType.CollectionType | DbObjectType.UserTableType),
			("Sequences", DbObjectType.Sequence),
			("Synonyms", DbObjectType.Synonym),
			("Clusters", DbObjectType.Cluster),
			("DatabaseLinks", DbObjectType.DatabaseLink),
			("XmlSchemas", DbObjectType.XmlSchema)
		};

		private readonly IModelBuilderProvider provider;
		private readonly ITextCache textCache;

		public DatabaseModelBuilder(IModelBuilderProvider provider, ITextCache textCache)
		{
			this.provider = provider;
			this.textCache = textCache;
		}

		/// <summary>
		/// The template: the sections, without entries.
		/// </summary>
		public IDocModel Build(IDocModel owner)
		{
			DocModel model = new DocModel("Database");
			model.Owner = owner;
			foreach ((string name, DbObjectType type) in Sections)
			{
				model.AddMember(new IncludableProperty(name, new DocModelCollection { Name = name, Owner = model }, PresentationType.Collection, true, OracleDocumenterSR.GetSectionName(name)));
			}
			return model;
		}

		public IDocModel Build(IDbObjectModel dbObject, IDocModel owner, BuilderContext context)
		{
			DocModel model = new DocModel("Database");
			model.Id = dbObject.UID;
			model.Name = dbObject.Name;
			model.ImageId = 828;
			model.Owner = owner;
			var built = new Dictionary<DbObjectType, IEnumerable<IDocModel>>();
			foreach ((string name, DbObjectType type) in Sections)
			{
				List<IDocModel> entries = new List<IDocModel>();
				DocModelCollection section = new DocModelCollection { Name = name, Owner = model, ImageId = 828 };
				foreach (IDbObjectModel member in dbObject.Members.GetMembersOfType(type).OrderBy(m => m.Name, System.StringComparer.Ordinal))
				{
					IDocModel entry = provider.GetBuilder(member.Type).Build(member, section, context);
					entries.Add(entry);
					built[member.Type] = (built.TryGetValue(member.Type, out IEnumerable<IDocModel> list) ? list : Enumerable.Empty<IDocModel>()).Concat(new[] { entry }).ToList();
				}
				section.AddObjects(entries, OracleDocumenterSR.GetSectionName(name), PresentationType.Collection, true);
				model.AddMember(new IncludableProperty(name, section, PresentationType.Collection, true, OracleDocumenterSR.GetSectionName(name)));
			}
			foreach (KeyValuePair<DbObjectType, IEnumerable<IDocModel>> entries in built.ToList())
			{
				IModelBuilder builder = provider.GetBuilder(entries.Key);
				foreach (IDocModel entry in entries.Value)
					builder.BuildDependencies(entry, built);
			}
			return model;
		}

		public void BuildDependencies(IDocModel model, IDictionary<DbObjectType, IEnumerable<IDocModel>> models)
		{
		}
	}
}
