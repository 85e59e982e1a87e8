using System.Collections.Generic;

namespace Devart.SytaTor.Documenter
{
	/// <summary>
	/// Makes the documentation object of a database object of its kind, under the owner.
	/// </summary>
	public interface IModelBuilder
	{
		IDocModel Build(IDbObjectModel dbObject, IDocModel owner, BuilderContext context);

		/// <summary>
		/// Links the object's documentation to the others it refers to, among the objects built by
		/// kind.
		/// </summary>
		void BuildDependencies(IDocModel model, IDictionary<DbObjectType, IEnumerable<IDocModel>> models);
	}

	/// <summary>
	/// Makes the template of its kind's documentation object: every property and section with no
	/// value (what the options can include or leave out before anything is read).
	/// </summary>
	public interface IEmptyModelBuilder
	{
		IDocModel Build(IDocModel owner);
	}

	public interface IModelBuilderProvider
	{
		IModelBuilder GetBuilder(DbObjectType type);
	}

	/// <summary>
	/// Adds to the documentation objects of a database's objects what they depend on and what
	/// uses them.
	/// </summary>
	public interface IDependenciesBuilder
	{
		void Build(IDbObjectModel model, IDocModel docModel, string database, IDataConnectionSupport connectionSupport);
	}

	/// <summary>
	/// The file name of an object kind's icon in a generated document.
	/// </summary>
	public interface IImageProvider
	{
		string GetImage(string objectType);
	}
}
