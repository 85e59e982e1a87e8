using Devart.SytaTor.SqlComplete.Core.ContextDetection;

namespace Devart.SytaTor.SqlComplete.Core.Features.Common
{
	/// <summary>
	/// Makes the context helper (the detector at a caret) for a feature.
	/// </summary>
	public interface IContextHelperFactory
	{
		IContextHelper CreateHelper(SqlCompleteFeature feature, ContextHelperCreationSettings settings);
	}
}
