/*
 * Produces formatted DDL text for a database object model. It converts the model to a database
 * object, takes comparison options from the comparison service's own container, tunes them for
 * documenter scripts, and passes the generated DDL through the code formatter. Every service is
 * resolved again on each GetScript call.
 */
using Devart.SytaTor;
using Devart.SytaTor.Compare;
using Devart.SytaTor.DbObjects;
using Devart.SytaTor.Documenter;
using Devart.SytaTor.Documenter.Interfaces;
using Devart.Shell;

namespace DocumenterBuilders
{
	internal class ModelScriptBuilder : IModelDdlScriptBuilder
	{
		private readonly IIocContainer container;

		public ModelScriptBuilder(IIocContainer container)
		{
			this.container = container;
		}

		public string GetScript(IServerInformation serverInfo, IDbObjectModel dbModel)
		{
			IDbObject dbObject = container.Resolve<IDbObjectTransformer>().ToDbObjectFromModel(dbModel, serverInfo);
			IComparisonService comparisonService = container.Resolve<IComparisonService>();
			ISchemaComparisonOptions iSchemaComparisonOptions = comparisonService.Container.Resolve<ISchemaComparisonOptions>();
			// Tuning must happen before GetDdlText below, because that call reads these same
			// options.
			container.Resolve<DocModelUtils>().TuneDocModelSqlScriptOption(iSchemaComparisonOptions);
			ICodeFormatter codeFormatter = container.Resolve<ICodeFormatter>();

			return codeFormatter.FormatText(dbObject.GetDdlText(iSchemaComparisonOptions), (IOptionGroup)null, new CodeFormatterSettings(container, dbObject.ServerInformation));
		}
	}
}
