/*
 * Fans one token out to a set of detectors: each method walks the given sequence in order and
 * calls one matching callback on every detector in it. Nothing is filtered, returned or caught.
 * The parser's Parse sends each token first to ProcessToken, then to at most one kind-specific
 * method chosen by the token's type, and finally calls ProcessEnd once with the last token.
 * Callers pass a fresh array rather than a rule's live detector list, because the callbacks can
 * add or remove detectors while the loop is running.
 */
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
	internal static class DetectorCollectionExtensions
	{
		/// <summary>
		/// Runs for every token, ahead of the kind-specific call for the same token. With an empty
		/// sequence, this method and every other one here does nothing.
		/// </summary>
		public static void ProcessToken(this IEnumerable<DetectorBase> rules, IToken token)
		{
			// Detectors react in the order of the sequence. For RuleBase lists, that is rule order
			// and then the order in which each rule added them.
			foreach (DetectorBase rule in rules)
			{
				rule.OnToken(token);
			}
		}

		public static void ProcessDelimiter(this IEnumerable<DetectorBase> rules, IToken token)
		{
			foreach (DetectorBase rule in rules)
			{
				rule.OnDelimiter(token);
			}
		}

		public static void ProcessTruncate(this IEnumerable<DetectorBase> rules, IToken token)
		{
			foreach (DetectorBase rule in rules)
			{
				rule.OnTruncate(token);
			}
		}

		public static void ProcessCreate(this IEnumerable<DetectorBase> rules, IToken token)
		{
			foreach (DetectorBase rule in rules)
			{
				rule.OnCreate(token);
			}
		}

		public static void ProcessSet(this IEnumerable<DetectorBase> rules, IToken token)
		{
			foreach (DetectorBase rule in rules)
			{
				rule.OnSet(token);
			}
		}

		public static void ProcessWhere(this IEnumerable<DetectorBase> rules, IToken token)
		{
			foreach (DetectorBase rule in rules)
			{
				rule.OnWhere(token);
			}
		}

		public static void ProcessTrigger(this IEnumerable<DetectorBase> rules, IToken token)
		{
			foreach (DetectorBase rule in rules)
			{
				rule.OnTrigger(token);
			}
		}

		public static void ProcessUpdate(this IEnumerable<DetectorBase> rules, IToken token)
		{
			foreach (DetectorBase rule in rules)
			{
				rule.OnUpdate(token);
			}
		}

		public static void ProcessProcedure(this IEnumerable<DetectorBase> rules, IToken token)
		{
			foreach (DetectorBase rule in rules)
			{
				rule.OnProcedure(token);
			}
		}

		public static void ProcessDelete(this IEnumerable<DetectorBase> rules, IToken token)
		{
			foreach (DetectorBase rule in rules)
			{
				rule.OnDelete(token);
			}
		}

		/// <summary>
		/// Calls OnTextEnd despite the method's name. Parse invokes it once after the token loop
		/// with the final token, and not at all when the text has no tokens.
		/// </summary>
		public static void ProcessEnd(this IEnumerable<DetectorBase> rules, IToken token)
		{
			foreach (DetectorBase rule in rules)
			{
				rule.OnTextEnd(token);
			}
		}

		public static void ProcessPackage(this IEnumerable<DetectorBase> rules, IToken token)
		{
			foreach (DetectorBase rule in rules)
			{
				rule.OnPackage(token);
			}
		}

		public static void ProcessFunction(this IEnumerable<DetectorBase> rules, IToken token)
		{
			foreach (DetectorBase rule in rules)
			{
				rule.OnFunction(token);
			}
		}

		public static void ProcessBegin(this IEnumerable<DetectorBase> rules, IToken token)
		{
			foreach (DetectorBase rule in rules)
			{
				rule.OnBegin(token);
			}
		}

		public static void ProcessAs(this IEnumerable<DetectorBase> rules, IToken token)
		{
			foreach (DetectorBase rule in rules)
			{
				rule.OnAs(token);
			}
		}

		public static void ProcessWith(this IEnumerable<DetectorBase> rules, IToken token)
		{
			foreach (DetectorBase rule in rules)
			{
				rule.OnWith(token);
			}
		}

		public static void ProcessLoop(this IEnumerable<DetectorBase> rules, IToken token)
		{
			foreach (DetectorBase rule in rules)
			{
				rule.OnLoop(token);
			}
		}

		public static void ProcessIdentifier(this IEnumerable<DetectorBase> rules, IToken token)
		{
			foreach (DetectorBase rule in rules)
			{
				rule.OnIdentifier(token);
			}
		}
	}
}
