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
		/// The kind's template (its builder's, if it makes one).
		/// </summary>
		public IDocModel BuildEmpty(DbObjectType type, IDocModel owner)
		{
			return (GetBuilder(type) as IEmptyModelBuilder)?.Build(owner);
		}
	}
}
