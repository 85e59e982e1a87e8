using System;

namespace Devart.SytaTor
{
	/// <summary>
	/// A large value of a data comparison's cell, of the source or the target, shown in a format.
	/// </summary>
	public interface ILobData : IDisposable
	{
		bool IsSource { get; }

		object Content { get; set; }

		object GetFormattedValue(LobFormat format);
	}
}
