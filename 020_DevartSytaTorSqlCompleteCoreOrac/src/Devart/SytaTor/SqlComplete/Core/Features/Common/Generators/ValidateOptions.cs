using System;

namespace Devart.SytaTor.SqlComplete.Core.Features.Common.Generators
{
	/// <summary>
	/// How a generated name part is checked: QuoteIfNeeded quotes a name that is no plain
	/// identifier, CaseSensitive also one that is not all upper case (a dictionary name),
	/// ApplyCase gives an unquoted name the identifier case of the options.
	/// </summary>
	[Flags]
	public enum ValidateOptions
	{
		None = 0,
		QuoteIfNeeded = 1,
		CaseSensitive = 2,
		ApplyCase = 4
	}
}
