using System.Drawing;
using Devart.Shell;

namespace Devart.SytaTor
{
	/// <summary>
	/// An editor source of the language service. Oracle names are quoted with double quotes
	/// throughout a script, so its state is the same at every position.
	/// </summary>
	internal class DbEditorSource : IDbEditorSource
	{
		private readonly ISqlScriptState state = new SqlScriptState { AnsiQuotes = true };

		public string Moniker { get; set; }

		public ISqlScriptState GetScriptState(Point position, TextAction action) => state;
	}
}
