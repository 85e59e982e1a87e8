using Devart.Shell;
using Devart.SytaTor.Documenter.Interfaces;

namespace Devart.SytaTor.Documenter.ModelBuilder
{
	/// <summary>
	/// The SqlScript section of a documentation object.
	/// </summary>
	public static class ModelBuilderUtils
	{
		/// <summary>
		/// The object's DDL from the provider's script builder when it has one and the DDL engine it
		/// goes through (IDbObjectTransformer) is there; else the source the server keeps for it
		/// (stored code, a view's query), from the text cache; else none.
		/// </summary>
		public static void AddSqlScriptProperty(IIocContainer container, IDataConnectionSupport connectionSupport, ITextCache textCache, IDbObjectModel dbModel, DocModel docModel)
		{
			string script = container.IsRegistered<IModelDdlScriptBuilder>() && container.IsRegistered<Compare.IDbObjectTransformer>()
				? container.Resolve<IModelDdlScriptBuilder>().GetScript(connectionSupport.ServerInformation, dbModel)
				: textCache.GetText(dbModel, SourceSlot);
			if (!string.IsNullOrEmpty(script))
				AddSqlScriptProperty(textCache, docModel, script, "SqlScript", DocumenterSR.PropertyNameSqlScript);
		}

		public static void AddSqlScriptProperty(ITextCache textCache, DocModel docModel, string text, string name, string displayName)
		{
			docModel.AddMember(new IncludableProperty(name, text, PresentationType.SqlScript, true, displayName));
		}

		/// <summary>
		/// The text cache's slot of an object's source.
		/// </summary>
		public const int SourceSlot = 5;
	}
}
