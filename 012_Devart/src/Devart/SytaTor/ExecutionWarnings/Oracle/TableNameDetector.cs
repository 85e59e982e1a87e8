using System;
using Devart.SytaTor.LanguageService.Lexer;

namespace Devart.SytaTor.ExecutionWarnings.Oracle
{
	/// <summary>
	/// Finds the table name of a DELETE or TRUNCATE: the first identifier after it (FROM, TABLE and
	/// the other keywords are no identifiers).
	/// </summary>
	internal class TableNameDetector : DetectorBase
	{
		private EventHandler<IToken> found;
		private string name;

		public void AddTableNameFoundHandler(EventHandler<IToken> handler)
		{
			found += handler;
		}

		/// <summary>
		/// The name found last, as written.
		/// </summary>
		public string GetTableName()
		{
			return name;
		}

		public override void OnIdentifier(IToken token)
		{
			name = token.Text;
			found?.Invoke(this, token);
		}
	}
}
