using Devart.SytaTor.SqlComplete.Core.Contexts;

namespace Devart.SytaTor.SqlComplete.Core.Features.Common.Utils
{
	public static class SqlCompleteExtensionUtils
	{
		/// <summary>
		/// The smart tag a context allows (its "AllowedSmartTag" property); 0 for none.
		/// </summary>
		public static int GetSmartTagType(ICodeContext context)
		{
			return context == null ? 0 : context.GetProperty<int>("AllowedSmartTag");
		}
	}
}
