namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// An object of a comparison's result; Include tells whether a synchronization takes it.
	/// </summary>
	public interface IComparisonObject
	{
		string Name { get; }

		string ObjectType { get; }

		ComparisonState State { get; }

		bool Include { get; set; }
	}
}
