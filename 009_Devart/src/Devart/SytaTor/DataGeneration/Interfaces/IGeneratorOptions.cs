namespace Devart.SytaTor.DataGeneration.Interfaces
{
	/// <summary>
	/// The options of one column's generator.
	/// </summary>
	public interface IGeneratorOptions
	{
		/// <summary>
		/// The type of the column the options were made for; null for options made without one.
		/// </summary>
		DgColumnType ColumnType { get; }
	}
}
