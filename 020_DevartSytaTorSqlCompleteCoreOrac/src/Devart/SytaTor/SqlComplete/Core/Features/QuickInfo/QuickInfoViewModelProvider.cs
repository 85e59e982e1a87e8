using Devart.SytaTor.SqlComplete.Core.Features.Common.Interfaces;

namespace Devart.SytaTor.SqlComplete.Core.Features.QuickInfo
{
	/// <summary>
	/// Quick info at a caret; it keeps the context only, nothing is shown yet.
	/// </summary>
	public class QuickInfoViewModelProvider : ISqlCompleteViewModelProvider, IQuickInfoDataProvider
	{
		public EntireContext Context { get; private set; }

		public void Initialize(EntireContext context)
		{
			Context = context;
		}
	}
}
