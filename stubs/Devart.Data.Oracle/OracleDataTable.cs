// Stands in for Devart.Data.Oracle's OracleDataTable and the provider's IDbDataTable, a table that
// its select command fills: Open runs the command and loads its rows.
using System.Data;

namespace Devart.Data.Oracle
{
    public interface IDbDataTable
    {
        void Open();
    }

    public class OracleDataTable : DataTable, IDbDataTable
    {
        public OracleDataTable(OracleCommand selectCommand)
        {
            SelectCommand = selectCommand;
        }

        public OracleCommand SelectCommand { get; }

        /// <summary>
        /// The table holds the command's rows, in the columns of its result.
        /// </summary>
        public void Open()
        {
            Clear();
            using (IDataReader reader = SelectCommand.ExecuteReader())
            {
                Load(reader);
            }
        }
    }
}
