/*
 * Warns when a DELETE reaches the end of its statement without a WHERE, using detectors switched
 * on and off as a small state machine. While idle, the rule watches for DELETE, for a definition
 * and for other statements. A DELETE enables table-name and early-end tracking. A table name swaps
 * those for WHERE and statement-end tracking, and a WHERE switches tracking off, so no warning
 * follows. Definitions and other statements suspend DELETE tracking until their own end.
 */
using System;
using Devart.SytaTor.ExecutionListener.ExecutionWarnings;
using Devart.SytaTor.ExecutionListener.Interfaces;
using Devart.SytaTor.LanguageService.Lexer;

namespace Devart.SytaTor.ExecutionWarnings.Oracle
{
	[Rule("A8C9171F-1F52-4698-85D8-8F58F0B59E75", "OracleDelete", DisplayNameProperty="DeleteRuleDisplayName", DisplayNameResource=typeof(ExecutionWarningsSR), DescriptionProperty="DeleteWithoutWhereRuleDescription", DescriptionResource=typeof(ExecutionWarningsSR))]
	internal class OracleMissingDeleteWhereRule : RuleBase
	{
		private DeleteDetector deleteDetector = new DeleteDetector();
		private TableNameDetector tableNameDetector = new TableNameDetector();
		private WhereDetector whereDetector = new WhereDetector();
		private DefinitionDetector definitionDetector = new DefinitionDetector();
		private BlockEndDetector blockEndDetector = new BlockEndDetector();
		private OtherStatementDetector otherStatementDetector = new OtherStatementDetector();
		/// <summary>
		/// The three end detectors let each phase be switched off separately. "Skipped" covers
		/// definitions and other statements, "early" covers a DELETE before its table name, and
		/// "delete" covers the span from the table name to the end.
		/// </summary>
		private StatementEndDetector skippedStatementEndDetector = new StatementEndDetector();
		private StatementEndDetector deleteStatementEndDetector = new StatementEndDetector();
		private StatementEndDetector earlyStatementEndDetector = new StatementEndDetector();

		public OracleMissingDeleteWhereRule(IParsingContext context) : base(context)
		{
			deleteDetector.AddDeleteFoundHandler(new EventHandler<IToken>(OnDeleteFound));
			tableNameDetector.AddTableNameFoundHandler(new EventHandler<IToken>(OnTableNameFound));
			whereDetector.AddWhereFoundHandler(new EventHandler<IToken>(OnWhereFound));
			definitionDetector.AddDefinitionFoundHandler(new EventHandler<IToken>(OnDefinitionStarted));
			definitionDetector.AddBlockDefinitionFoundHandler(new EventHandler<IToken>(OnBlockDefinitionStarted));
			definitionDetector.AddOtherDefinitionFoundHandler(new EventHandler<IToken>(OnOtherDefinitionStarted));
			otherStatementDetector.AddOtherStatementStartedHandler(new EventHandler<IToken>(OnOtherStatementStarted));
			blockEndDetector.AddBlockEndedHandler(new EventHandler<IToken>(OnBlockEnded));
			skippedStatementEndDetector.AddTextEndedHandler(new EventHandler<IToken>(OnSkippedStatementTerminated));
			skippedStatementEndDetector.AddStatementEndedHandler(new EventHandler<IToken>(OnSkippedStatementEnded));
			deleteStatementEndDetector.AddTextEndedHandler(new EventHandler<IToken>(OnDeleteStatementTerminated));
			deleteStatementEndDetector.AddStatementEndedHandler(new EventHandler<IToken>(OnDeleteStatementEnded));
			earlyStatementEndDetector.AddTextEndedHandler(new EventHandler<IToken>(OnEarlyStatementTerminated));
			earlyStatementEndDetector.AddStatementEndedHandler(new EventHandler<IToken>(OnEarlyStatementEnded));
			// Only these three start active; the others join through the handlers below.
			AddDetectors(deleteDetector, definitionDetector, otherStatementDetector);
		}

		private void OnDeleteFound(object sender, IToken token)
		{
			StartLine = token.Start.Y;
			// Removing first clears any tracking left from an earlier DELETE, so a second DELETE
			// restarts at the table-name step.
			RemoveDetectors(tableNameDetector, whereDetector, earlyStatementEndDetector, deleteStatementEndDetector);
			AddDetectors(tableNameDetector, earlyStatementEndDetector);
		}

		private void OnTableNameFound(object sender, IToken token)
		{
			// Example, for DELETE FROM t: once t is reported, the delete end detector takes over.
			// A following ; fires OnDeleteStatementEnded and warns. A WHERE id = 1 before it fires
			// OnWhereFound instead, and nothing is raised.
			RemoveDetectors(tableNameDetector, earlyStatementEndDetector);
			AddDetectors(whereDetector, deleteStatementEndDetector);
		}

		private void OnWhereFound(object sender, IToken token)
		{
			RemoveDetectors(deleteStatementEndDetector, whereDetector);
		}

		private void OnDefinitionStarted(object sender, IToken token)
		{
			RemoveDetectors(definitionDetector, deleteDetector, otherStatementDetector);
			AddDetectors(skippedStatementEndDetector);
		}

		private void OnBlockDefinitionStarted(object sender, IToken token)
		{
			RemoveDetectors(definitionDetector, deleteDetector, otherStatementDetector);
			// Only this kind also enables blockEndDetector, so either the block end or the skipped
			// statement end returns the rule to watching.
			AddDetectors(skippedStatementEndDetector, blockEndDetector);
		}

		private void OnOtherDefinitionStarted(object sender, IToken token)
		{
			RemoveDetectors(definitionDetector, deleteDetector, otherStatementDetector);
			AddDetectors(skippedStatementEndDetector);
		}

		private void OnBlockEnded(object sender, IToken token)
		{
			// Only the DELETE and definition detectors come back here. otherStatementDetector
			// stays off until a later skipped statement ends.
			RemoveDetectors(blockEndDetector, skippedStatementEndDetector);
			AddDetectors(deleteDetector, definitionDetector);
		}

		private void OnOtherStatementStarted(object sender, IToken token)
		{
			RemoveDetectors(definitionDetector, deleteDetector, otherStatementDetector);
			AddDetectors(skippedStatementEndDetector);
		}

		private void OnSkippedStatementEnded(object sender, IToken token)
		{
			RemoveDetectors(skippedStatementEndDetector, blockEndDetector);
			AddDetectors(deleteDetector, definitionDetector, otherStatementDetector);
		}

		private void OnSkippedStatementTerminated(object sender, IToken token)
		{
			RemoveDetectors(skippedStatementEndDetector, blockEndDetector);
			AddDetectors(deleteDetector, definitionDetector, otherStatementDetector);
		}

		private void OnEarlyStatementTerminated(object sender, IToken token)
		{
			// A DELETE whose statement ends before a table name is dropped without a warning.
			RemoveDetectors(tableNameDetector, whereDetector, earlyStatementEndDetector);
		}

		private void OnEarlyStatementEnded(object sender, IToken token)
		{
			RemoveDetectors(tableNameDetector, whereDetector, earlyStatementEndDetector);
		}

		private void OnDeleteStatementTerminated(object sender, IToken token)
		{
			// Detectors are removed before RaiseWarning because it throws, and nothing after it
			// would run.
			RemoveDetectors(whereDetector, deleteStatementEndDetector);
			RaiseWarning(ExecutionWarningsSR.DeleteWithoutWhere, tableNameDetector.GetTableName(), "OracleDelete");
		}

		private void OnDeleteStatementEnded(object sender, IToken token)
		{
			RemoveDetectors(whereDetector, deleteStatementEndDetector);
			RaiseWarning(ExecutionWarningsSR.DeleteWithoutWhere, tableNameDetector.GetTableName(), "OracleDelete");
		}
	}
}
