namespace Devart.SytaTor.DataGeneration.Interfaces
{
	/// <summary>
	/// The range of the generated values and the limits of the column's type.
	/// </summary>
	public interface IMinMaxValueOptions
	{
		object MinValue { get; set; }

		object MaxValue { get; set; }

		object MinAllowedValue { get; }

		object MaxAllowedValue { get; }
	}
}
