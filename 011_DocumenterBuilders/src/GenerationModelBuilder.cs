using System.Collections.Generic;
using Devart.SytaTor;
using Devart.SytaTor.Documenter;

namespace DocumenterBuilders;

/// <summary>
/// Produces the report's header entry rather than an entry for a database object; the object
/// argument is ignored.
/// </summary>
internal class GenerationModelBuilder : IModelBuilder
{
	public IDocModel Build(IDbObjectModel dbObject, IDocModel owner, BuilderContext context)
	{
		return new GenerationModel
		{
			Owner = owner,
			EnableBreadcrumbs = true,
			ImageId = 154,
			CreatedDateFormat = "dd/MM/yyyy",
			Copyright = DocumenterSR.AllRightsReserved
		};
	}

	/// <summary>
	/// The header has no dependencies to resolve.
	/// </summary>
	public void BuildDependencies(IDocModel model, IDictionary<DbObjectType, IEnumerable<IDocModel>> models)
	{
	}
}
