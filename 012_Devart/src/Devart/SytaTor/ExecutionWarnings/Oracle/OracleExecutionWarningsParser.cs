/*
 * Runs the active Oracle warning rules over a script's text. It builds one rule per active
 * definition, tokenizes the text, and pushes each token through the detectors that the rules
 * currently have enabled. Rules report by throwing from their handlers rather than by returning
 * results.
 */
using System.Linq;
using Devart.SytaTor.ExecutionListener.ExecutionWarnings;
using Devart.SytaTor.ExecutionListener.Interfaces;
using Devart.SytaTor.LanguageService;
using Devart.SytaTor.LanguageService.Lexer;
using Devart.Shell;
using Devart.Shell.Core.Collections;

namespace Devart.SytaTor.ExecutionWarnings.Oracle
{
	internal class OracleExecutionWarningsParser : IExecutionWarningsParser
	{
		private RuleBase[] rules;

		private readonly IIocContainer container = ServiceManager.GetContainer(Constants.OracleProviderId);

		private IIocContainer Container
		{
			get { return container; }
		}

		private RuleBase[] Rules
		{
			get { return rules; }
			set { rules = value; }
		}

		/// <summary>
		/// Built as a new array on each access, so handlers can edit a rule's live list without
		/// breaking the loop. A detector enabled during ProcessToken already receives the
		/// kind-specific call for that token, and one removed mid-call still finishes that call.
		/// </summary>
		private DetectorBase[] ActiveDetectors
		{
			get { return Rules.SelectMany((RuleBase rule) => rule.Detectors).ToArray(); }
		}

		public void Parse(IParsingContext context)
		{
			// Cast throws if a definition creates a rule that does not derive from RuleBase.
			Rules = (from r in context.Options.GetActiveDefinitions(context.ProviderId, context.CategoryId)
				select r.CreateRule(context)).Cast<RuleBase>().ToArray();
			// With no active rules, the text is never tokenized.
			if (Rules.Length == 0)
			{
				return;
			}
			StringListEx strings = new StringListEx
			{
				Text = context.Text
			};
			IToken[] array = Container.Resolve<ITokenSourceProvider>().GetTokens(strings, true).AsEnumerable().ToArray();
			foreach (IToken token in array)
			{
				ActiveDetectors.ProcessToken(token);
				// The tests run in order and stop at the first match, so a token gets at most one
				// kind-specific call. Delimiters and identifiers are tested before any keyword.
				if (token.IsDelimiter())
				{
					ActiveDetectors.ProcessDelimiter(token);
				}
				else if (token.IsIdentifier())
				{
					ActiveDetectors.ProcessIdentifier(token);
				}
				else if (token.IsUpdate())
				{
					ActiveDetectors.ProcessUpdate(token);
				}
				else if (token.IsDelete())
				{
					ActiveDetectors.ProcessDelete(token);
				}
				else if (token.IsTruncate())
				{
					ActiveDetectors.ProcessTruncate(token);
				}
				else if (token.IsProcedure())
				{
					ActiveDetectors.ProcessProcedure(token);
				}
				else if (token.IsCreate())
				{
					ActiveDetectors.ProcessCreate(token);
				}
				else if (token.IsSet())
				{
					ActiveDetectors.ProcessSet(token);
				}
				else if (token.IsWhere())
				{
					ActiveDetectors.ProcessWhere(token);
				}
				else if (token.IsFunction())
				{
					ActiveDetectors.ProcessFunction(token);
				}
				else if (token.IsBegin())
				{
					ActiveDetectors.ProcessBegin(token);
				}
				else if (token.IsAs())
				{
					ActiveDetectors.ProcessAs(token);
				}
				else if (token.IsTrigger())
				{
					ActiveDetectors.ProcessTrigger(token);
				}
				else if (token.IsWith())
				{
					ActiveDetectors.ProcessWith(token);
				}
			}
			// An empty token list gets no end notification, since there is no last token to pass.
			if (array.Length > 0)
			{
				ActiveDetectors.ProcessEnd(array.Last());
			}
		}
	}
}
