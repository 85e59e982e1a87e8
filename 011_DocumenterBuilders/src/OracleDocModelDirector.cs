/*
 * Fills the base director's registry in its constructor, with one document-model builder for each
 * Oracle object kind. A lookup by DbObjectType then reaches the builder registered for that kind.
 * The Server and Database builders also receive this director; the others get only the cache.
 */
using Devart.Shell;
using Devart.SytaTor;
using Devart.SytaTor.Documenter;
using DocumenterBuilders;

namespace Devart.SytaTor.Documenter.Oracle
{
	/// <summary>
	/// Maps each object kind to the builder that produces its document model.
	/// </summary>
	public class OracleDocModelDirector : DocModelDirector
	{
		public OracleDocModelDirector(IIocContainer container, ITextCache cache)
			: base(container, cache)
		{
			// Unknown kinds go to the generation builder, which takes neither director nor cache.
			Register(DbObjectType.Unknown, new GenerationModelBuilder());
			// These builders get this director before the later kinds below are registered, so any
			// lookup made while they are being constructed would not find those kinds yet.
			Register(DbObjectType.Server, new ServerDocumentBuilder(this, cache));
			Register(DbObjectType.Database, new DatabaseModelBuilder(this, cache));
			Register(DbObjectType.User, new UserModelBuilder(cache));
			Register(DbObjectType.DatabaseRole, new DatabaseRoleModelBuilder(cache));
			Register(DbObjectType.Profile, new ProfileModelBuilder(cache));
			Register(DbObjectType.Table, new TableModelBuilder(cache));
			Register(DbObjectType.View, new ViewModelBuilder(cache));
			Register(DbObjectType.Package, new PackageModelBuilder(cache));
			Register(DbObjectType.Procedure, new ProcedureModelBuilder(cache));
			Register(DbObjectType.Function, new FunctionModelBuilder(cache));
			Register(DbObjectType.Trigger, new TriggerModelBuilder(cache));
			// Collection types and user table types share one builder class, but each has its own
			// instance that is told its kind.
			Register(DbObjectType.CollectionType, new TypeModelBuilder(cache, DbObjectType.CollectionType));
			Register(DbObjectType.ObjectType, new ObjectTypeModelBuilder(cache));
			Register(DbObjectType.UserTableType, new TypeModelBuilder(cache, DbObjectType.UserTableType));
			Register(DbObjectType.Sequence, new SequenceModelBuilder(cache));
			Register(DbObjectType.MaterializedView, new MaterializedViewModelBuilder(cache));
			Register(DbObjectType.MaterializedViewLog, new MaterializedViewLogModelBuilder(cache));
			Register(DbObjectType.Synonym, new SynonymModelBuilder(cache));
			Register(DbObjectType.Cluster, new ClusterModelBuilder(cache));
			Register(DbObjectType.DatabaseLink, new DatabaseLinkModelBuilder(cache));
			Register(DbObjectType.XmlSchema, new XmlSchemaModelBuilder(cache));
		}
	}
}
