using System.Data.Common;

namespace Devart.SytaTor.SchemaTools
{
	/// <summary>
	/// Reads a column's value of the reader's row as the INSERT writes it.
	/// </summary>
	public delegate object RetrieveDataMethod(DbDataReader reader, int field);
}
