namespace Devart.SytaTor.SqlComplete.Core.Features.SmartTag
{
	/// <summary>
	/// Smart tag types of a declaration: Create writes its body (a package body from the spec),
	/// Execute inserts the missing routines into a body.
	/// </summary>
	public static class DeclarationTagTypes
	{
		public const int Create = 101;
		public const int Execute = 102;
	}
}
