/*
 * Names four letter-case choices: kept as is, upper, lower and Pascal.
 */
namespace Devart.SytaTor.SqlComplete.Core.Features.Common.Options
{
	public enum TextCase
	{
		AsIs,
		Upper,
		Lower,
		Pascal
	}
}
