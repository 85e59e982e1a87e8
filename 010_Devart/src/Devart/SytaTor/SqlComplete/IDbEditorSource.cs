using System.Drawing;
using Devart.Shell;

namespace Devart.SytaTor
{
	/// <summary>
	/// A SQL editor's text as the language service keeps it: the script's state at a position.
	/// </summary>
	public interface IDbEditorSource : IEditorSource
	{
		ISqlScriptState GetScriptState(Point position, TextAction action);
	}
}
