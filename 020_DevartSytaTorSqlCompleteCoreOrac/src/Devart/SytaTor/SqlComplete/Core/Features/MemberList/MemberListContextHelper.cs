/*
 * Builds the completion context for a caret from the raw text. GetContext tokenizes the whole text
 * with the lexer of the environment's provider and finds the index of the caret's token. It
 * narrows the tokens to the statement, or to the inner statement of a block, and feeds the tokens
 * up to the caret into the detector state from CreateState to read the name being typed.
 * FindTableSources scans the statement for table sources, which become alias declarations and
 * table names. Classify walks a stack of clause words to pick a CodeContexts value, and the code
 * contexts factory turns that value into the context's CodeContext.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Devart.Shell;
using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.LanguageService;
using Devart.SytaTor.LanguageService.Lexer;
using Devart.SytaTor.LanguageService.Parsing;
using Devart.SytaTor.SqlComplete.Core.ContextDetection;
using Devart.SytaTor.SqlComplete.Core.Search;
using Devart.SytaTor.SqlComplete.Core.SyntaxContexts;

namespace Devart.SytaTor.SqlComplete.Core.Features.MemberList
{
	/// <summary>
	/// Detects the context at the caret with the provider's lexer: the statement around it, the
	/// qualified name being typed, the clause it is in (FROM → table sources, select list or WHERE
	/// → expressions, alias. → the table's columns, pkg. in PL/SQL → package members), and the
	/// table sources the statement names (its aliases, as references to their tables).
	/// </summary>
	public class MemberListContextHelper : IContextHelper
	{
		/// <summary>
		/// Words that open a clause: Classify and FindTableSources replace the top of their clause
		/// stack when they meet one, and IsName and the alias check never take one for a name. Like
		/// every set built by Words, it matches case-insensitively.
		/// </summary>
		private static readonly HashSet<string> ClauseWords = Words(
			"SELECT FROM WHERE BY HAVING ON JOIN SET INTO UPDATE VALUES USING DELETE INSERT MERGE DESC DESCRIBE CONNECT START WITH " +
			"RETURN RETURNING GOTO RAISE EXEC EXECUTE CALL UNION MINUS INTERSECT WHEN THEN ELSE AND OR IF ELSIF WHILE");

		/// <summary>
		/// Words after which FindTableSources reads a table name; a comma also starts one, but only
		/// while the clause at the current parenthesis level is FROM.
		/// </summary>
		private static readonly HashSet<string> TableSourceWords = Words("FROM JOIN UPDATE INTO USING");

		/// <summary>
		/// Words that may follow a table name without being its alias, so "FROM emp WHERE" or "FROM
		/// emp INNER JOIN" does not take the next word as an alias.
		/// </summary>
		private static readonly HashSet<string> NotAliases = Words(
			"WHERE GROUP ORDER HAVING JOIN INNER LEFT RIGHT FULL OUTER CROSS NATURAL ON USING CONNECT START UNION MINUS INTERSECT SET " +
			"VALUES PARTITION SAMPLE FOR RETURNING RETURN LOG WITH MODEL PIVOT UNPIVOT FETCH OFFSET WHEN");

		/// <summary>
		/// Root container; GetContext takes the provider's child container from it by the
		/// environment's FactoryId.
		/// </summary>
		protected readonly IIocContainer container;
		/// <summary>
		/// When true the context's Prefix is always empty, so the part of the name already typed
		/// does not filter the items.
		/// </summary>
		private readonly bool isSelectionExists;

		public MemberListContextHelper(IIocContainer container, bool isSelectionExists)
		{
			this.container = container;
			this.isSelectionExists = isSelectionExists;
		}

		/// <summary>
		/// The state that reads the qualified names of a statement.
		/// </summary>
		public virtual IContextDetectorState CreateState(ISyntaxSchema syntaxSchema)
		{
			// Only a SqlSyntaxSchema works here; any other schema makes this cast throw
			// InvalidCastException.
			var sqlSchema = (SqlSyntaxSchema)syntaxSchema;
			// The stack state is given a factory for ComplexIdentifierState over the same schema
			// rather than a single instance.
			return new IdentifiersStackState(sqlSchema, () => new ComplexIdentifierState(sqlSchema));
		}

		public EntireContext GetContext(IStringListEx lines, Point caret, ISqlCompleteEnvironmentDescriptor environment)
		{
			// With no environment, the root container itself serves as the provider.
			IIocContainer provider = environment != null ? container[environment.FactoryId] : container;
			var syntaxSchema = provider.Resolve<ISyntaxSchema>();
			List<IToken> tokens = provider.Resolve<ITokenSourceProvider>().GetTokens(GetText(lines), true).ToList();

			// caretIndex ends as the number of tokens that start strictly before the caret: for
			// "SELECT a.b|" with the caret at column 10, the tokens SELECT(0), a(7), .(8) and b(9)
			// all count, so it is 4. A token starting exactly at the caret is not counted.
			int caretIndex = 0;
			while (caretIndex < tokens.Count && IsBefore(tokens[caretIndex].Start, caret))
			{
				caretIndex++;
			}
			int first, end;
			bool isBlock;
			// first and end come back as the token range [first, end) that the rest of the method
			// works on; isBlock later selects InMethod scope and package member contexts.
			StatementLocator.FindStatement(tokens, caretIndex, out first, out end, out isBlock);
			// Narrowing to the inner statement runs only on a non-empty block range.
			if (isBlock && first < end)
			{
				StatementLocator.FindInnerStatement(tokens, first, end, caretIndex, out first, out end);
			}

			// The name at the caret.
			IContextDetectorState state = CreateState(syntaxSchema);
			// The state is reset before it is fed, so nothing from an earlier detection carries
			// over.
			state.Reset();
			for (int i = first; i < caretIndex; i++)
			{
				// Only a token that touches the caret is passed as AtCaret; every earlier token of
				// the statement is Before.
				state.AddToken(tokens[i], Touches(tokens[i], caret) ? RelativePosition.AtCaret : RelativePosition.Before);
			}
			// The last token that starts before the caret, or null when the statement has none
			// before it.
			IToken lastToken = caretIndex > first ? tokens[caretIndex - 1] : null;
			bool touching = lastToken != null && Touches(lastToken, caret);
			var identifiers = state as IdentifiersStackState;
			// A name is read only when the last token touches the caret: after "a.b |" the space
			// ends the name, and name stays null. It is also null when an overridden CreateState
			// returns something other than an IdentifiersStackState.
			ComplexIdentifierState name = touching && identifiers != null ? identifiers.Current : null;

			var context = new EntireContext { Position = caret };
			// With no name, nameStart stays at the caret's token, so Classify scans every token up
			// to the caret.
			int nameStart = caretIndex;
			if (name != null)
			{
				// The search starts at first, so it finds the name's first token within this
				// statement.
				nameStart = tokens.IndexOf(name.Tokens[0], first);
				IList<string> parts = name.GetParts();
				// "hr.emp.|" ends with a separator, so every part is the qualifier and nothing is
				// typed yet.
				if (name.EndsWithSeparator)
				{
					context.InputName = parts;
				}
				else
				{
					// For "hr.em|" the qualifier is [hr] and the last part is the prefix being
					// typed.
					context.InputName = parts.Take(parts.Count - 1).ToList();
					// Only the part of the last token left of the caret counts: for a token
					// "EMPNO" starting at column 9 with the caret at column 12, typed is "EMP".
					string typed = lastToken.Text.Substring(0, Math.Min(lastToken.Text.Length, caret.X - lastToken.Start.X));
					// A leading double quote is dropped, so "\"Emp" filters like Emp.
					context.Prefix = isSelectionExists ? string.Empty : typed.TrimStart('"');
				}
			}

			// Table sources are read over the whole statement, including the part after the caret,
			// so aliases declared later in the statement are known.
			List<TableSource> tableSources = FindTableSources(tokens, first, end, caret);
			bool qualified = context.InputName.Count > 0;
			// The syntax context starts at the name's first token, or at the caret when there is
			// no name.
			context.SyntaxContext = new SyntaxContext(nameStart < tokens.Count && name != null ? tokens[nameStart].Start : caret, caret, qualified,
				tableSources.Select(source => source.TableName).ToList());
			context.ScopeType = isBlock ? ScriptScopeType.InMethod : default(ScriptScopeType);
			// The span runs from the statement's first token to the end of its last token; when
			// the statement ends at or before the caret's token, it ends at the caret.
			context.StatementSpan = new TextSpan(first < tokens.Count ? tokens[first].Start : caret, end > caretIndex ? GetEnd(tokens[end - 1]) : caret);
			foreach (TableSource source in tableSources)
			{
				// Each table source becomes an Alias declaration named by its alias (or its table
				// name when it has none), referring to the name as written. It is located in the
				// environment's active scope at the token after its clause word.
				context.LocalDeclarations.Add(new ReferenceDeclaration(source.Name, DeclarationType.Alias, source.ReferenceText, TypesTree.TableSourceTypes, null,
					new DeclarationLocation(environment != null ? environment.ActiveScope : null, source.Position)));
			}

			// A token touching the caret that is not part of a name (a string literal, for one) is
			// passed on as otherAtCaret.
			CodeContexts id = Classify(tokens, first, nameStart, touching && name == null ? lastToken : null, context.InputName, tableSources, isBlock);
			// A registered factory takes precedence; otherwise a default CodeContextsFactory is
			// built over the provider.
			ICodeContextsFactory factory = provider.IsRegistered<ICodeContextsFactory>() ? provider.Resolve<ICodeContextsFactory>() : new CodeContextsFactory(provider);
			context.CodeContext = factory.CreateContext(id);
			return context;
		}

		/// <summary>
		/// The kind of place the name starting at nameStart is in, from the clause word before it
		/// at the same parenthesis level and the token right before it.
		/// </summary>
		private static CodeContexts Classify(IList<IToken> tokens, int first, int nameStart, IToken otherAtCaret, IList<string> inputName,
			List<TableSource> tableSources, bool isBlock)
		{
			// The caret is inside a token that starts with a single or double quote and was not
			// read as a name, so it is a literal.
			if (otherAtCaret != null && otherAtCaret.Text.Length > 0 && "'\"".IndexOf(otherAtCaret.Text[0]) >= 0)
			{
				return CodeContexts.StringLiteral;
			}
			// One entry per parenthesis level, holding the last clause word seen at that level;
			// the empty string at the bottom means no clause yet.
			var clauses = new Stack<string>();
			clauses.Push(string.Empty);
			for (int i = first; i < nameStart; i++)
			{
				string word = tokens[i].Text.ToUpperInvariant();
				string before = i > first ? tokens[i - 1].Text.ToUpperInvariant() : string.Empty;
				if (word == "(")
				{
					// A parenthesis inherits its parent's clause, so "WHERE x IN (|" still counts
					// as WHERE until a clause word inside the parentheses replaces it.
					clauses.Push(clauses.Peek());
				}
				else if (word == ")")
				{
					// An unmatched ")" never pops the bottom entry.
					if (clauses.Count > 1)
					{
						clauses.Pop();
					}
				}
				else if (ClauseWords.Contains(word) || (word == "TABLE" && (before == "LOCK" || before == "ALTER")) ||
					(word == "BODY" && before == "PACKAGE"))
				{
					clauses.Pop();
					// INTO not after INSERT becomes "MERGE INTO" when it is among the first two
					// tokens or follows MERGE. "INSERT INTO t" gives INTO, "MERGE INTO t" gives
					// MERGE INTO, and "SELECT x INTO v" gives INTO. TABLE after LOCK or ALTER
					// becomes "LOCK TABLE" or "ALTER TABLE".
					clauses.Push(word == "INTO" && before != "INSERT" && (i < first + 2 || before == "MERGE") ? "MERGE INTO" :
						word == "TABLE" ? before + " TABLE" : word);
				}
			}
			string clause = clauses.Peek();
			// The token right before the name, upper-cased; it decides the case within a clause.
			string previous = nameStart > first ? tokens[nameStart - 1].Text.ToUpperInvariant() : string.Empty;
			bool qualified = inputName.Count > 0;

			// A name at the very start of the statement is global, or a package member when it is
			// qualified inside a block.
			if (nameStart == first)
			{
				return qualified && isBlock ? CodeContexts.PackageObjectContext : CodeContexts.Global;
			}
			switch (clause)
			{
				case "FROM":
				case "JOIN":
				case "UPDATE":
					// Right after the clause word or a comma, a table name is expected; anywhere
					// else, the position is handed to ClassifyAfterTableSource.
					return previous == clause || previous == "," ? CodeContexts.TableSourceContext : ClassifyAfterTableSource(previous);
				case "INTO":
					// Only the token right after INTO is the insert target; later positions get
					// None.
					return previous == "INTO" ? CodeContexts.Insert : CodeContexts.None;
				case "MERGE INTO":
					return previous == "INTO" ? CodeContexts.Merge : CodeContexts.None;
				case "USING":
					return previous == "USING" ? CodeContexts.Using : CodeContexts.None;
				case "LOCK TABLE":
					return previous == "TABLE" ? CodeContexts.LockTable : CodeContexts.None;
				case "ALTER TABLE":
					return previous == "TABLE" ? CodeContexts.AlterTable : CodeContexts.None;
				case "DESC":
				case "DESCRIBE":
					return CodeContexts.Description;
				case "BODY":
					return previous == "BODY" ? CodeContexts.PackageBodyObjectContext : CodeContexts.None;
				case "GOTO":
					return CodeContexts.Goto;
				case "RAISE":
					return CodeContexts.RaiseException;
				case "EXEC":
				case "EXECUTE":
				case "CALL":
					// "EXEC pkg.|" lists package members; an unqualified name is an expression.
					return qualified ? CodeContexts.PackageObjectContext : CodeContexts.Expression;
				case "":
				case "DELETE":
				case "INSERT":
				case "MERGE":
				case "UNION":
				case "MINUS":
				case "INTERSECT":
				case "WITH":
					// No clause yet, or a clause word that only starts a statement: nothing to
					// complete unless the name is qualified inside a block.
					return qualified && isBlock ? CodeContexts.PackageObjectContext : CodeContexts.None;
				default:
					// Expression clauses such as SELECT, WHERE, SET or ON: a name right after
					// another name is an alias being typed.
					if (IsPreviousName(previous))
					{
						return CodeContexts.None;
					}
					// A qualifier naming a table source completes its columns: with "FROM emp e",
					// "WHERE e.|" gives Column.
					if (qualified && IsTableSourceName(inputName, tableSources))
					{
						return CodeContexts.Column;
					}
					// Any other single-part qualifier inside a block is read as a package;
					// everything else is an expression.
					return qualified && isBlock && inputName.Count == 1 ? CodeContexts.PackageObjectContext : CodeContexts.Expression;
			}
		}

		/// <summary>
		/// After a table source's name and alias come the join words; ON opens a condition.
		/// </summary>
		private static CodeContexts ClassifyAfterTableSource(string previous)
		{
			// Any other word after a table source, such as its alias or a join word, gives None.
			return previous == "ON" ? CodeContexts.Expression : CodeContexts.None;
		}

		/// <summary>
		/// A name right after another name (an alias being typed, "x y|") is no place to complete.
		/// </summary>
		private static bool IsPreviousName(string previous)
		{
			// The previous token ends like a name (a letter, a digit or a closing quote) and is
			// neither a clause word nor an operator word. So "WHERE a |" gives true and "WHERE NOT
			// |" gives false. The operator set is rebuilt on each call.
			return previous.Length > 0 && (char.IsLetterOrDigit(previous[previous.Length - 1]) || previous[previous.Length - 1] == '"') &&
				!ClauseWords.Contains(previous) && !Words("NOT IN IS LIKE BETWEEN EXISTS PRIOR DISTINCT ALL ANY AS NULL CASE").Contains(previous);
		}

		private static bool IsTableSourceName(IList<string> inputName, List<TableSource> tableSources)
		{
			// The qualifier parts are joined with dots, so [hr, emp] becomes "hr.emp", which is
			// compared case-insensitively with each source's alias and with its name as written.
			string qualifier = string.Join(".", inputName);
			foreach (TableSource source in tableSources)
			{
				if (string.Equals(source.Name, qualifier, StringComparison.OrdinalIgnoreCase) ||
					string.Equals(source.ReferenceText, qualifier, StringComparison.OrdinalIgnoreCase))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// The table sources after FROM, JOIN, UPDATE, INTO, USING and the commas of a FROM list, at
		/// any level of the statement: [schema.]name [[AS] alias]. The name being typed at the caret is
		/// none.
		/// </summary>
		private static List<TableSource> FindTableSources(IList<IToken> tokens, int first, int end, Point caret)
		{
			var sources = new List<TableSource>();
			// Unlike Classify, "(" starts with no clause, so a subquery's own FROM is read on its
			// own and commas inside parentheses are not taken as FROM-list commas.
			var clauses = new Stack<string>();
			clauses.Push(string.Empty);
			for (int i = first; i < end; i++)
			{
				string word = tokens[i].Text.ToUpperInvariant();
				if (word == "(")
				{
					clauses.Push(string.Empty);
					continue;
				}
				if (word == ")")
				{
					if (clauses.Count > 1)
					{
						clauses.Pop();
					}
					continue;
				}
				// Computed before the clause stack is updated, so FROM itself starts a source and
				// a comma is checked against the clause in force before it.
				bool startsSource = TableSourceWords.Contains(word) || (word == "," && clauses.Peek() == "FROM");
				if (ClauseWords.Contains(word))
				{
					clauses.Pop();
					clauses.Push(word);
				}
				if (!startsSource)
				{
					continue;
				}
				var parts = new List<string>();
				int j = i + 1;
				// Dotted parts are collected as long as each is a name and does not touch the
				// caret, so the name being typed never becomes a source.
				while (j < end && IsName(tokens[j]) && !Touches(tokens[j], caret))
				{
					parts.Add(ComplexIdentifierState.GetName(tokens[j].Text));
					if (j + 1 >= end || tokens[j + 1].Text != ".")
					{
						break;
					}
					j += 2;
				}
				// j must end on a name: "FROM hr.|" or "FROM hr.em|" leave j past the dot or on
				// the caret's token and are skipped.
				if (parts.Count == 0 || j >= end || !IsName(tokens[j]) || Touches(tokens[j], caret))
				{
					continue;
				}
				int k = j + 1;
				// An optional AS before the alias is skipped.
				if (k < end && string.Equals(tokens[k].Text, "AS", StringComparison.OrdinalIgnoreCase))
				{
					k++;
				}
				string alias = null;
				// The next name is an alias only when it is not a word that may follow a table,
				// not a clause word, and not being typed at the caret.
				if (k < end && IsName(tokens[k]) && !NotAliases.Contains(tokens[k].Text) && !ClauseWords.Contains(tokens[k].Text) &&
					!Touches(tokens[k], caret))
				{
					alias = ComplexIdentifierState.GetName(tokens[k].Text);
				}
				// "FROM hr.emp e" gives name "e", reference "hr.emp" and table "emp"; without an
				// alias the name is "emp". The position is the start of the token after the clause
				// word or comma.
				sources.Add(new TableSource(alias ?? parts[parts.Count - 1], string.Join(".", parts), parts[parts.Count - 1], tokens[i + 1].Start));
			}
			return sources;
		}

		private static bool IsName(IToken token)
		{
			string text = token.Text;
			// A name starts with a letter, a double quote or an ampersand and is not a clause
			// word.
			return text.Length > 0 && (char.IsLetter(text[0]) || text[0] == '"' || text[0] == '&') && !ClauseWords.Contains(text);
		}

		private static bool IsBefore(Point start, Point caret)
		{
			// Strictly before: an earlier line, or the same line at a smaller column.
			return start.Y < caret.Y || (start.Y == caret.Y && start.X < caret.X);
		}

		/// <summary>
		/// The caret is inside the token or right after its last character.
		/// </summary>
		private static bool Touches(IToken token, Point caret)
		{
			// Only on the caret's line: a token at column 7 of length 3 touches carets at columns
			// 8 to 10, but not a caret at 7, which is before its first character.
			return token.Start.Y == caret.Y && token.Start.X < caret.X && token.Start.X + token.Text.Length >= caret.X;
		}

		private static Point GetEnd(IToken token)
		{
			// The column just past the last character, on the token's start line.
			return new Point(token.Start.X + token.Text.Length, token.Start.Y);
		}

		private static string GetText(IStringListEx lines)
		{
			// Lines are joined with "\n"; when the list does not enumerate strings, the text is
			// empty and there are no tokens.
			var list = lines as IEnumerable<string>;
			return list != null ? string.Join("\n", list) : string.Empty;
		}

		private static HashSet<string> Words(string words)
		{
			// Words are split on single spaces only.
			return new HashSet<string>(words.Split(' '), StringComparer.OrdinalIgnoreCase);
		}

		/// <summary>
		/// A table source of the statement: the name it is reached by (alias, else table name), the
		/// name as written, and the table's own name.
		/// </summary>
		private class TableSource
		{
			public TableSource(string name, string referenceText, string tableName, Point position)
			{
				Name = name;
				ReferenceText = referenceText;
				TableName = tableName;
				Position = position;
			}

			public string Name { get; }

			public string ReferenceText { get; }

			public string TableName { get; }

			/// <summary>
			/// Where the alias declaration is located.
			/// </summary>
			public Point Position { get; }
		}
	}
}
