namespace Devart.SytaTor.DataGeneration.Interfaces
{
	/// <summary>
	/// Gives a column its values, one a call.
	/// </summary>
	public interface IDataGenerator
	{
		IGeneratorOptions Options { get; }

		/// <summary>
		/// The next value for the row the context names; DBNull.Value for a null.
		/// </summary>
		object GenerateNext(IDgContext context);

		/// <summary>
		/// Starts the values again from the first one (the same ones again for a seeded generator).
		/// </summary>
		void Reset();
	}
}
