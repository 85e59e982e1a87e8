namespace Devart.SytaTor.DbObjectModels
{
	/// <summary>
	/// The settings every sequence has: its start, step, bounds, cache and flags.
	/// </summary>
	public class SequenceInfo
	{
		public decimal Initial { get; set; }

		public decimal IncrementBy { get; set; }

		public decimal MinValue { get; set; }

		public decimal MaxValue { get; set; }

		public decimal CacheSize { get; set; }

		public bool IsCycle { get; set; }

		public bool IsOrder { get; set; }
	}
}
