/*
 * Warns about a TRUNCATE as soon as its table name is detected, unless the statement ends first.
 * The warning carries the table name and the TRUNCATE's line.
 */
using System;
using Devart.SytaTor.ExecutionListener.ExecutionWarnings;
using Devart.SytaTor.ExecutionListener.Interfaces;
using Devart.SytaTor.LanguageService.Lexer;

namespace Devart.SytaTor.ExecutionWarnings.Oracle
{
	[Rule("A8C9171F-1F52-4698-85D8-8F58F0B59E75", "OracleTruncate", DisplayNameProperty="TruncateRuleDisplayName", DisplayNameResource=typeof(ExecutionWarningsSR), DescriptionProperty="TruncateRuleDescription", DescriptionResource=typeof(ExecutionWarningsSR))]
	internal class OracleTruncateTransactionalRule : RuleBase
	{
		private TruncateDetector truncateDetector = new TruncateDetector();

		private TableNameDetector tableNameDetector = new TableNameDetector();

		private StatementEndDetector statementEndDetector = new StatementEndDetector();

		public OracleTruncateTransactionalRule(IParsingContext context)
			: base(context)
		{
			truncateDetector.AddTruncateFoundHandler(new EventHandler<IToken>(OnTruncateFound));
			tableNameDetector.AddTableNameFoundHandler(new EventHandler<IToken>(OnTableNameFound));
			// statementEndDetector is added with the table-name detector, so a TRUNCATE whose
			// statement ends before a table name gives no warning.
			statementEndDetector.AddStatementEndedHandler(new EventHandler<IToken>(OnStatementEnded));
			// Only TRUNCATE detection starts active, and it is never removed, so every TRUNCATE in
			// the text is checked.
			AddDetectors(truncateDetector);
		}

		private void OnTruncateFound(object sender, IToken token)
		{
			AddDetectors(tableNameDetector, statementEndDetector);
			// Zero-based; RaiseWarning reports it plus one.
			StartLine = token.Start.Y;
		}

		private void OnStatementEnded(object sender, IToken token)
		{
			// Returns the rule to waiting for the next TRUNCATE.
			RemoveDetectors(tableNameDetector, statementEndDetector);
		}

		private void OnTableNameFound(object sender, IToken token)
		{
			// Detectors stay enabled here because RaiseWarning throws instead of returning.
			RaiseWarning(ExecutionWarningsSR.Truncate, tableNameDetector.GetTableName(), "OracleTruncate");
		}
	}
}
