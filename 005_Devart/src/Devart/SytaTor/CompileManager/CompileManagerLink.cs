using System;
using System.Collections.Generic;

namespace Devart.SytaTor.CompileManager
{
	/// <summary>
	/// What a compile manager document lists: the objects of these types owned by these schemas on
	/// the connection.
	/// </summary>
	internal class CompileManagerLink : ICompileManagerDataStore
	{
		public Guid Provider => DataConnection.Provider;

		public IDataConnectionSupport DataConnection { get; set; }

		public IList<string> Owners { get; set; }

		public IList<string> Types { get; set; }
	}
}
