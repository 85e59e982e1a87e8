using System.Collections.Generic;
using System.Linq;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// What the comparison screens show differently by provider: a side's server name and the
	/// names of the databases (schemas) a synchronization changes.
	/// </summary>
	public class CompareProviderSpecifics
	{
		/// <summary>
		/// The name a side is shown by: its connection's, or its snapshot file's.
		/// </summary>
		public virtual string GetServerName(IMetadataProvider provider)
		{
			return provider?.DisplayName;
		}

		/// <summary>
		/// The included schemas of the mapping's side (source or target), each once, in the map's
		/// order.
		/// </summary>
		public virtual IList<string> GetDatabaseNames(ISchemaMappingProvider mappingProvider, bool source)
		{
			if (mappingProvider?.SchemaMapping == null)
			{
				return new List<string>();
			}
			return mappingProvider.SchemaMapping.Items.Where(o => o.Included)
				.Select(o => source ? o.SourceSchema : o.TargetSchema).Where(n => !string.IsNullOrEmpty(n)).Distinct().ToList();
		}
	}
}
