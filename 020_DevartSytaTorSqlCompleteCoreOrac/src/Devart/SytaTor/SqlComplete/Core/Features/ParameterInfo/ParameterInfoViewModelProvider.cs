using Devart.SytaTor.SqlComplete.Core.Features.Common.Interfaces;

namespace Devart.SytaTor.SqlComplete.Core.Features.ParameterInfo
{
	/// <summary>
	/// Parameter info at a caret; it keeps the context only, nothing is shown yet.
	/// </summary>
	public class ParameterInfoViewModelProvider : ISqlCompleteViewModelProvider
	{
		public EntireContext Context { get; private set; }

		public void Initialize(EntireContext context)
		{
			Context = context;
		}
	}
}
