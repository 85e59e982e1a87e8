using System;
using System.Collections.Generic;
using Devart.SytaTor.DeclarationRepository;

namespace Devart.SytaTor.SqlComplete.Core.Features.Common
{
	/// <summary>
	/// Orders completion items by name, case ignored; of equal names a declaration comes before
	/// a keyword.
	/// </summary>
	public class KeywordComparer : IComparer<ICompletionItem>
	{
		public int Compare(ICompletionItem x, ICompletionItem y)
		{
			if (ReferenceEquals(x, y))
			{
				return 0;
			}
			if (x == null)
			{
				return -1;
			}
			if (y == null)
			{
				return 1;
			}
			int result = string.Compare(x.Name, y.Name, StringComparison.OrdinalIgnoreCase);
			if (result != 0)
			{
				return result;
			}
			return IsKeyword(x).CompareTo(IsKeyword(y));
		}

		private static bool IsKeyword(ICompletionItem item)
		{
			return item.Type == DeclarationType.Keyword;
		}
	}
}
