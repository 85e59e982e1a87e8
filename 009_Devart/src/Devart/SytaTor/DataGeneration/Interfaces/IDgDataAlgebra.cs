namespace Devart.SytaTor.DataGeneration.Interfaces
{
	/// <summary>
	/// Marks the arithmetic of one kind of column values (numbers, dates, intervals) that a column
	/// type helper gives for a type.
	/// </summary>
	public interface IDgDataAlgebra
	{
	}
}
