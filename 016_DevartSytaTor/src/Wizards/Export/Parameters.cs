using System;

namespace Devart.SytaTor.Wizards.Export
{
	/// <summary>
	/// The exp and imp options that are Y or N in the parameter file (Reuse is imp's DESTROY).
	/// </summary>
	[Flags]
	public enum Parameters
	{
		None = 0,
		Compress = 1,
		Consistent = 2,
		Direct = 4,
		Indexes = 8,
		Rows = 16,
		Triggers = 32,
		Constraints = 64,
		Grants = 128,
		Reuse = 256,
		Ignore = 512,
		Commit = 1024,
		Show = 2048
	}
}
