namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// The text a comparison's result shows for a state.
	/// </summary>
	public static class ComparisonStateExtensions
	{
		public static string GetText(this ComparisonState state)
		{
			switch (state)
			{
				case ComparisonState.OnlyInSource:
					return CompareSR.ComparisonState_OnlyInSource;
				case ComparisonState.OnlyInTarget:
					return CompareSR.ComparisonState_OnlyInTarget;
				case ComparisonState.Different:
					return CompareSR.ComparisonState_Different;
				default:
					return CompareSR.ComparisonState_Equal;
			}
		}
	}
}
