using System;

namespace Devart.SytaTor.CompileManager
{
	/// <summary>
	/// The state of a request that a progress window shows.
	/// </summary>
	[Flags]
	internal enum RequestStatusFlags
	{
		None = 0
	}
}
