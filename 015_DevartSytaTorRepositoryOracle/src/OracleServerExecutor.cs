/*
 * An Oracle executor that adds nothing to ServerExecutor and passes the connection support and
 * categorized error handler straight to the base constructor.
 */
using Devart.SytaTor;
using Devart.SytaTor.Repository;
using Devart.SytaTor.Repository.Describe;

namespace Devart.SytaTor.Repository.Oracle
{
    internal class OracleServerExecutor : ServerExecutor
    {
		public OracleServerExecutor(IDataConnectionSupport connectionSupport, ICategorizedErrorHandler errorHandler) : base(connectionSupport, errorHandler)
		{
		}
    }
}
