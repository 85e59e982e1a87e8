using Devart.SytaTor.SqlComplete.Core.Features.Common.Interfaces;

namespace Devart.SytaTor.SqlComplete.Core.Features.AutoFormat
{
	/// <summary>
	/// Formatting as one types; it keeps the context only, nothing is reformatted yet.
	/// </summary>
	public class AutoFormatViewModelProvider : ISqlCompleteViewModelProvider
	{
		public EntireContext Context { get; private set; }

		public void Initialize(EntireContext context)
		{
			Context = context;
		}
	}
}
