using System;

namespace Devart.SytaTor
{
	/// <summary>
	/// Hosts SQL completion's window on an editor of a form (resolved with the editor, the form
	/// and its environment descriptor); CreateAdapter attaches it.
	/// </summary>
	public interface ISqlCompleteWindowHostHelper : IDisposable
	{
		void CreateAdapter(object options);
	}
}
