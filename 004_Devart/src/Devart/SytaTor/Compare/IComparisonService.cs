using Devart.Shell;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// The schema comparison's services: its container holds the comparison's options
	/// (ISchemaComparisonOptions).
	/// </summary>
	public interface IComparisonService
	{
		IIocContainer Container { get; }
	}
}
