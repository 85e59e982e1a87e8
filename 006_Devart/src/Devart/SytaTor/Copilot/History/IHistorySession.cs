using System;

namespace Devart.SytaTor.Copilot.History
{
	/// <summary>
	/// A chat session as the history keeps it.
	/// </summary>
	public interface IHistorySession
	{
		Guid Id { get; }

		string Name { get; set; }

		DateTime ModifiedDate { get; set; }
	}
}
