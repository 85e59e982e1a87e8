using System.Drawing;

namespace Devart.SytaTor.DeclarationRepository
{
	/// <summary>
	/// Where a declaration is: its scope (a server's or a script's moniker) and, in a script, its
	/// position (column, line).
	/// </summary>
	public class DeclarationLocation
	{
		public DeclarationLocation(string scopeMoniker, Point position)
		{
			ScopeMoniker = scopeMoniker;
			Position = position;
		}

		public string ScopeMoniker { get; }

		public Point Position { get; }
	}
}
