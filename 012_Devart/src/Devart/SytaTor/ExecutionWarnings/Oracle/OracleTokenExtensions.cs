/*
 * Classifies lexer tokens for the Oracle warning rules. Most predicates compare Type with one
 * fixed code; the category helpers look the type up in OracleTokens.Categories after a range
 * check.
 */
using System.Linq;
using Devart.SytaTor.LanguageService;
using Devart.SytaTor.LanguageService.Lexer;
using Devart.SytaTor.LanguageService.Oracle;

namespace Devart.SytaTor.ExecutionWarnings.Oracle
{
	internal static class OracleTokenExtensions
	{
		public static bool IsLiteral(this IToken token)
		{
			if (!IsKnownType(token))
			{
				return false;
			}
			return HasCategory(token, TokenCategory.Literal);
		}

		public static bool IsIdentifier(this IToken token)
		{
			if (token.Type != 16 && token.Type != 514)
			{
				return token.Type == 75;
			}
			return true;
		}

		public static bool IsDelimiter(this IToken token)
		{
			if (token.Type != 27)
			{
				return token.Type == 26;
			}
			return true;
		}

		public static bool IsTruncate(this IToken token)
		{
			return token.Type == 1240;
		}

		public static bool IsDelete(this IToken token)
		{
			return token.Type == 335;
		}

		public static bool IsUpdate(this IToken token)
		{
			return token.Type == 1271;
		}

		public static bool IsProcedure(this IToken token)
		{
			return token.Type == 1035;
		}

		public static bool IsCreate(this IToken token)
		{
			return token.Type == 282;
		}

		public static bool IsOf(this IToken token)
		{
			return token.Type == 817;
		}

		public static bool IsAs(this IToken token)
		{
			return token.Type == 128;
		}

		public static bool IsPackage(this IToken token)
		{
			return token.Type == 978;
		}

		public static bool IsLoop(this IToken token)
		{
			return token.Type == 669;
		}

		public static bool IsSet(this IToken token)
		{
			return token.Type == 1177;
		}

		public static bool IsWhere(this IToken token)
		{
			return token.Type == 1304;
		}

		public static bool IsFunction(this IToken token)
		{
			return token.Type == 487;
		}

		public static bool IsBegin(this IToken token)
		{
			return token.Type == 160;
		}

		public static bool IsTrigger(this IToken token)
		{
			return token.Type == 1232;
		}

		public static bool IsWith(this IToken token)
		{
			return token.Type == 1313;
		}

		/// <summary>
		/// Valid types run from 0 to one less than the category count, which keeps the GetCategory
		/// lookup in range.
		/// </summary>
		public static bool IsKnownType(this IToken token)
		{
			if (token.Type >= 0)
			{
				return token.Type < OracleTokens.Categories.Count();
			}
			return false;
		}

		/// <summary>
		/// No range check here: callers must first make sure Type is known, as IsLiteral and
		/// HasCategory do.
		/// </summary>
		public static TokenCategory GetCategory(this IToken token)
		{
			return OracleTokens.Categories[token.Type].Category;
		}

		public static bool HasCategory(this IToken token, TokenCategory category)
		{
			// Types out of range in either direction count as having no category.
			if (token.Type >= OracleTokens.Categories.Count())
			{
				return false;
			}
			if (token.Type < 0)
			{
				return false;
			}
			// Every bit of the requested category must be set. If category combines two flags, a
			// token with only one of them returns false.
			return (token.GetCategory() & category) == category;
		}
	}
}
