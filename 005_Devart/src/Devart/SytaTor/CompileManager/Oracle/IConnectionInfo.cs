using System;
using System.Collections.Generic;

namespace Devart.SytaTor.CompileManager.Oracle
{
	/// <summary>
	/// Where a compile operation fetches and compiles: the connection, schemas and object types.
	/// </summary>
	internal interface IConnectionInfo
	{
		Guid ProviderId { get; }

		IDataConnectionSupport Connection { get; }

		IList<string> Schemas { get; }

		IList<string> ObjectTypes { get; }
	}
}
