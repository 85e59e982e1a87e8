namespace Devart.SytaTor
{
	/// <summary>
	/// A column of a table, a view, a cluster, …. It stands beside IDbObjectModel (in
	/// Devart.SytaTor) because the builders use it where only that namespace is imported.
	/// </summary>
	public interface IColumnModel : IDbObjectModel
	{
		/// <summary>
		/// The reference to the column's data type; its Object is the type's model when known.
		/// </summary>
		IDbObjectReference DataType { get; }

		bool Nullable { get; }
	}
}
