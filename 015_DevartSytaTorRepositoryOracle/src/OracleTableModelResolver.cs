/*
 * A table resolver that only sets ModelType to Table, so tables get the Oracle parent lookup of
 * OracleServerModelResolver and nothing else.
 */
using Devart.SytaTor;
using Devart.Shell;

namespace Devart.SytaTor.Repository.Oracle
{
    internal class OracleTableModelResolver : OracleServerModelResolver
    {
        public OracleTableModelResolver(IIocContainer container) 
            : base(container)
        {

        }

        public override DbObjectType ModelType
        {
            get
            {
                return DbObjectType.Table;
            }
        }
    }
}
