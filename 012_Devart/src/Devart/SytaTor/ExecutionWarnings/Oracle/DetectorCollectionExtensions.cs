using System.Collections.Generic;
using Devart.ComponentModel;
using Devart.SytaTor.ExecutionListener.ExecutionWarnings;
using Devart.SytaTor.ExecutionListener.Interfaces;
using Devart.SytaTor.LanguageService;
using Devart.SytaTor.LanguageService.Lexer;
using Devart.SytaTor.LanguageService.Oracle;
using Devart.Shell;
using Devart.Shell.Core.Collections;

namespace Devart.SytaTor.ExecutionWarnings.Oracle
{
	/// <summary>
	/// Fans a token out to each detector; each method calls one detector entry point matching the
	/// token kind.
	/// </summary>
	internal static class DetectorCollectionExtensions
	{
		/// <summary>
		/// Called for every token, before any kind-specific call.
		/// </summary>
		public static void ProcessToken(this IEnumerable<YWE9> rules, IToken token)
		{
			foreach (YWE9 rule in rules)
			{
				rule.vWN0(token);
			}
		}

		public static void ProcessDelimiter(this IEnumerable<YWE9> rules, IToken token)
		{
			foreach (YWE9 rule in rules)
			{
				rule.SWNp(token);
			}
		}

		public static void ProcessTruncate(this IEnumerable<YWE9> rules, IToken token)
		{
			foreach (YWE9 rule in rules)
			{
				rule.tWNn(token);
			}
		}

		public static void ProcessCreate(this IEnumerable<YWE9> rules, IToken token)
		{
			foreach (YWE9 rule in rules)
			{
				rule.PWNl(token);
			}
		}

		public static void ProcessSet(this IEnumerable<YWE9> rules, IToken token)
		{
			foreach (YWE9 rule in rules)
			{
				rule.QWNh(token);
			}
		}

		public static void ProcessWhere(this IEnumerable<YWE9> rules, IToken token)
		{
			foreach (YWE9 rule in rules)
			{
				rule.MWNK(token);
			}
		}

		public static void ProcessTrigger(this IEnumerable<YWE9> rules, IToken token)
		{
			foreach (YWE9 rule in rules)
			{
				rule.LWNJ(token);
			}
		}

		public static void ProcessUpdate(this IEnumerable<YWE9> rules, IToken token)
		{
			foreach (YWE9 rule in rules)
			{
				rule.gWNH(token);
			}
		}

		public static void ProcessProcedure(this IEnumerable<YWE9> rules, IToken token)
		{
			foreach (YWE9 rule in rules)
			{
				rule.uWNx(token);
			}
		}

		public static void ProcessDelete(this IEnumerable<YWE9> rules, IToken token)
		{
			foreach (YWE9 rule in rules)
			{
				rule.PWNb(token);
			}
		}

		/// <summary>
		/// Sent once after the last token so that a statement without a trailing delimiter still
		/// reaches its end.
		/// </summary>
		public static void ProcessEnd(this IEnumerable<YWE9> rules, IToken token)
		{
			foreach (YWE9 rule in rules)
			{
				rule.DWNz(token);
			}
		}

		public static void ProcessPackage(this IEnumerable<YWE9> rules, IToken token)
		{
			foreach (YWE9 rule in rules)
			{
				rule.YWND(token);
			}
		}

		public static void ProcessFunction(this IEnumerable<YWE9> rules, IToken token)
		{
			foreach (YWE9 rule in rules)
			{
				rule.CWN8(token);
			}
		}

		public static void ProcessBegin(this IEnumerable<YWE9> rules, IToken token)
		{
			foreach (YWE9 rule in rules)
			{
				rule.zWNR(token);
			}
		}

		public static void ProcessAs(this IEnumerable<YWE9> rules, IToken token)
		{
			foreach (YWE9 rule in rules)
			{
				rule.EWNU(token);
			}
		}

		public static void ProcessWith(this IEnumerable<YWE9> rules, IToken token)
		{
			foreach (YWE9 rule in rules)
			{
				rule.lWrZ(token);
			}
		}

		public static void ProcessLoop(this IEnumerable<YWE9> rules, IToken token)
		{
			foreach (YWE9 rule in rules)
			{
				rule.uWr3(token);
			}
		}

		public static void ProcessIdentifier(this IEnumerable<YWE9> rules, IToken token)
		{
			foreach (YWE9 rule in rules)
			{
				rule.zWrI(token);
			}
		}
	}
}
