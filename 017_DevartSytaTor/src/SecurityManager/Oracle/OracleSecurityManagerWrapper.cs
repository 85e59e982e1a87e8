/*
 * Supplies the base SecurityManager with the Oracle tool window's GUID constant and adds no
 * behaviour of its own.
 */
using Devart.SytaTor.Security;
using Devart.Shell;

namespace Devart.SytaTor.SecurityManager.Oracle
{
    public class OracleSecurityManagerWrapper : Devart.SytaTor.Security.SecurityManager
    {
        public OracleSecurityManagerWrapper()
            : base(Constants.OracleSecurityManagerToolWindowGuid)
        {
        }
    }
}
