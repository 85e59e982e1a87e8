/*
 * Declares ParameterInfoContentGenerator, which implements IParameterInfoContentGenerator and adds
 * no members of its own.
 */
namespace Devart.SytaTor.SqlComplete.Core.Features.ParameterInfo
{
	public class ParameterInfoContentGenerator : IParameterInfoContentGenerator
	{
	}
}
