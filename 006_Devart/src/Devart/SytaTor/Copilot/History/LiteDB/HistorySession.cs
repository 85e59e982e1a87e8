using System;

namespace Devart.SytaTor.Copilot.History.LiteDB
{
	/// <summary>
	/// A session's document in the store.
	/// </summary>
	public class HistorySession : IHistorySession
	{
		public Guid Id { get; set; }

		public string Name { get; set; }

		public DateTime ModifiedDate { get; set; }
	}
}
