/*
 * Fills a SourceTargetPanelLarge once from a comparison: each side's provider name, followed by
 * the schemas the mapping assigns to that side when the comparison has a mapping.
 */
using Devart.SytaTor.Compare;

namespace Devart.SytaTor.Controls
{
	/// <summary>
	/// Names a comparison's sides in a SourceTargetPanelLarge: each side's name with the schemas
	/// the mapping takes from it.
	/// </summary>
	public class SourceTargetPanelLargePresenter
	{
		private readonly SourceTargetPanelLarge panel;

		public SourceTargetPanelLargePresenter(SourceTargetPanelLarge panel)
		{
			this.panel = panel;
		}

		public void Initialize(IStorageComparison comparison, CompareProviderSpecifics specifics)
		{
			// Null when the comparison keeps no schema mapping; GetText then shows only the names.
			var mappingProvider = comparison as ISchemaMappingProvider;
			panel.SourceText = GetText(comparison.SourceProvider, mappingProvider, specifics, true);
			panel.TargetText = GetText(comparison.TargetProvider, mappingProvider, specifics, false);
		}

		private static string GetText(IMetadataProvider provider, ISchemaMappingProvider mappingProvider, CompareProviderSpecifics specifics, bool source)
		{
			if (provider == null)
			{
				return string.Empty;
			}
			if (mappingProvider?.SchemaMapping == null)
			{
				return provider.DisplayName;
			}
			// E.g. a provider shown as X whose mapping takes S1 and S2 on this side gives "X (S1,
			// S2)"; the source flag picks the mapping's side.
			return provider.DisplayName + " (" + string.Join(", ", specifics.GetDatabaseNames(mappingProvider, source)) + ")";
		}
	}
}
