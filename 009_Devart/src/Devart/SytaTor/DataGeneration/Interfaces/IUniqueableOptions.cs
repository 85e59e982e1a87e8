namespace Devart.SytaTor.DataGeneration.Interfaces
{
	/// <summary>
	/// Options of a generator that can give each value once.
	/// </summary>
	public interface IUniqueableOptions
	{
		bool Unique { get; set; }

		/// <summary>
		/// The column must hold distinct values (a key): unique whatever Unique says.
		/// </summary>
		bool IsAlwaysUnique { get; set; }
	}
}
