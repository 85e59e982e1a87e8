namespace Devart.SytaTor.DataGeneration.Interfaces
{
	/// <summary>
	/// Options of a generator that gives nulls: whether it does, and the percentage of them.
	/// </summary>
	public interface INullableOptions
	{
		bool AllowNulls { get; set; }

		int NullProportion { get; set; }
	}
}
