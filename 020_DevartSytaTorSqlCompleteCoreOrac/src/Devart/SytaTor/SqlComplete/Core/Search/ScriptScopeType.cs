using System;

namespace Devart.SytaTor.SqlComplete.Core.Search
{
	/// <summary>
	/// Where in a script the caret is: inside a routine's body, inside an object type's body.
	/// </summary>
	[Flags]
	public enum ScriptScopeType
	{
		None = 0,
		InMethod = 1,
		InInstanceType = 2
	}
}
