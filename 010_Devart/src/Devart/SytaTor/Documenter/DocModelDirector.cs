using System.Collections.Generic;
using Devart.Shell;

namespace Devart.SytaTor.Documenter
{
	/// <summary>
	/// The provider's builders of documentation objects, by kind of database object; a kind with
	/// no builder of its own gets the Unknown kind's.
	/// </summary>
	public class DocModelDirector : IModelBuilderProvider
	{
		private readonly Dictionary<DbObjectType, IModelBuilder> builders = new Dictionary<DbObjectType, IModelBuilder>();

		public DocModelDirector(IIocContainer container, ITextCache cache)
		{
			Container = container;
			TextCache = cache;
		}

		public IIocContainer Container { get; }

		public ITextCache TextCache { get; }

		protected void Register(DbObjectType type, IModelBuilder builder)
		{
			builders[type] = builder;
		}

		public IModelBuilder GetBuilder(DbObjectType type)
		{
			return builders.TryGetValue(type, out IModelBuilder builder) ? builder : builders[DbObjectType.Unknown];
		}

		public IDocModel Build(IDbObjectModel dbObject, IDocModel owner, BuilderContext context)
		{
			return GetBuilder(dbObject.Type).Build(dbObject, owner, context);
		}

		/// <summary>
		/// The root of a documentation ("Root", a Project): the cover page (the Unknown kind's
		/// object) and the Servers section with the servers' objects, in their order, each built on
		/// its connection.
		/// </summary>
		public DocModel Build(IEnumerable<IDbObjectModel> servers)
		{
			var root = new DocModel("Project") { Name = "Root", Included = true };
			root.AddProperty(new Property("CoverPage", GetBuilder(DbObjectType.Unknown).Build(null, root, new BuilderContext(Container, null)), false));
			var collection = new DocModelCollection { Name = "Servers", Owner = root, Included = true };
			foreach (IDbObjectModel server in servers)
			{
				collection.Add(Build(server, collection, new BuilderContext(Container, server.Location?.FindConnectionSupport())));
			}
			root.AddMember(new Property("Servers", collection, PresentationType.Collection, true, DocumenterSR.Servers));
			return root;
		}

		/// <summary>
		/// The kind's template (its builder's, if it makes one).
		/// </summary>
		public IDocModel BuildEmpty(DbObjectType type, IDocModel owner)
		{
			return (GetBuilder(type) as IEmptyModelBuilder)?.Build(owner);
		}
	}
}
