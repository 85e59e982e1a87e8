/*
 * Configures the shared all-object-names listing through the base AllObjectsNamesMetadataProvider.
 * It turns grouping by parent off, labels the database level "Schema" and names the nine
 * declaration types to list.
 */
using Devart.SytaTor.Copilot.Data;
using Devart.SytaTor.Copilot.Metadata;
using Devart.SytaTor.DeclarationRepository;
using Devart.Shell;
using Devart.Shell.Common;

namespace CopilotWiring
{
	internal sealed class AllObjectsNamesProvider : AllObjectsNamesMetadataProvider
	{
		public AllObjectsNamesProvider(IIocContainer container)
			: base(container)
		{
		}

		protected override bool GroupByParent => false;

		protected override string DatabaseAlias => "Schema";

		/// <summary>
		/// Ignores the context and builds a new array on every call. The set equals the keys of
		/// DbObjectTypeConverter.TypeNameMap minus Database.
		/// </summary>
		protected override BitSet[] GetObjectTypes(CopilotContext context)
		{
			return new BitSet[]
			{
				DeclarationType.Table,
				DeclarationType.View,
				DeclarationType.MaterializedView,
				DeclarationType.Procedure,
				DeclarationType.Function,
				DeclarationType.Package,
				DeclarationType.Trigger,
				DeclarationType.Synonym,
				DeclarationType.Sequence
			};
		}
	}
}
