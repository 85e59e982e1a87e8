namespace DocumenterBuilders
{
    using System.Collections.Generic;
    using Devart.SytaTor;
    using Devart.SytaTor.StringTemplate;
    using Devart.Shell;
    internal static partial class CatalogQueryBuilder
    {
        /// <summary>
        /// Fills the server-dependent flags of a query template; the template marks placeholders
        /// with '#' on both sides, so '#' cannot appear literally in the SQL.
        /// </summary>
        static string FormatServerTemplate(IServerInformation serverInformation, string sql)
        {
            // The only flag is default_on_null, true when the server reports support for column
            // DEFAULT ON NULL.
            Dictionary<string, object> args = new Dictionary<string, object>
            {
                { "default_on_null", serverInformation.IsPropertySupported("SupportsColumnDefaultOnNull") }
            };
            return ServiceManager.Container.Resolve<IStringTemplate>().Format(sql, args, '#', '#');
        }
    }
}
