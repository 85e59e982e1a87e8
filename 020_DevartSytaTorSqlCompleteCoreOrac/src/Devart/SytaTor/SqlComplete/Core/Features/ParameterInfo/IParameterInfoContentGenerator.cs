namespace Devart.SytaTor.SqlComplete.Core.Features.ParameterInfo
{
	/// <summary>
	/// Writes the parameter list shown while a routine's arguments are typed; not shown yet.
	/// </summary>
	public interface IParameterInfoContentGenerator
	{
	}
}
