namespace Devart.SytaTor.DbObjectModels
{
	/// <summary>
	/// An index; its Columns are the references to the indexed columns, in order.
	/// </summary>
	public interface IIndexModel : IColumnReferencesModel
	{
		bool IsUnique { get; }
	}
}
