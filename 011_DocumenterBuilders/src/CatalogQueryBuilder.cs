/*
 * Picks one of three query builders for a named schema object, passing each the name run through
 * the provider's DoubleStringQuote and an optional container id.
 */
using Devart.Shell;
using Devart.SytaTor.DbObjectModels.Oracle;
using Devart.SytaTor;

namespace DocumenterBuilders
{
    internal static partial class CatalogQueryBuilder
	{
		public static string BuildQualifiedName(string text, IServerInformation serverInfo, SchemaType schemaType, string name)
		{
			ISchemaObjectNameConverter sons = Devart.Shell.ServiceManager.GetContainer(serverInfo.Provider).Resolve<ISchemaObjectNameConverter>();
			// Stays null when the server does not support ContainerId, and that null is passed on
			// to the chosen builder.
			int? containerID = null;
			if (serverInfo.IsPropertySupported("ContainerId"))
			{
				containerID = (int)serverInfo.GetProperty("ContainerId");
			}
			// DBA privileges are checked before schema type, so they win even for owned schemas.
			if ((bool)serverInfo.GetProperty("HasDbaPrivileges"))
			{
				return GetCatalogQuery(text, serverInfo, sons.DoubleStringQuote(name), containerID);
			}
			if (schemaType == SchemaType.Owned)
			{
				return GetMetadataQuery(text, serverInfo, sons.DoubleStringQuote(name), containerID);
			}
			else
			{
				return BuildQuery(text, serverInfo, sons.DoubleStringQuote(name), containerID);
			}
		}
	}
}
