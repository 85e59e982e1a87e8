using System;
using System.Collections.Generic;

namespace Devart.SytaTor.Documenter
{
	/// <summary>
	/// The connections a documentation can read.
	/// </summary>
	public interface IConnectionController
	{
		IEnumerable<IDataConnection> GetConnections(Guid provider);
	}
}
