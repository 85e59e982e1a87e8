/*
 * Adds IsDba, which reads the HasDbaPrivileges property through the server information's property
 * provider and casts the value to bool.
 */
using Devart.Shell;
using Devart.SytaTor.DbObjectModels;

namespace Devart.SytaTor.Repository.Oracle
{
    public static class ServerInformationExtensions
    {
        public static bool IsDba(this IServerInformation serverInfo)
        {
            return (bool)((IPropertyProvider)serverInfo).GetProperty("HasDbaPrivileges");
        }
    }
}
