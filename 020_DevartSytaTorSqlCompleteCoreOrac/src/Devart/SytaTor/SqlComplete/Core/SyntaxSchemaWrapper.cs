/*
 * Asks GetTokenNumber for BEGIN, END, CASE, WHEN, THEN, ELSE, ELSIF, IF, LOOP and ARRAY only in
 * the constructor and keeps the answers in read-only properties. Code that holds a wrapper
 * compares a token's number with these properties and never asks the schema again, so the values
 * reflect the schema as it was when the wrapper was built. The schema itself stays available as
 * SyntaxSchema.
 */
using Devart.SytaTor.LanguageService;

namespace Devart.SytaTor.SqlComplete.Core
{
	/// <summary>
	/// The token numbers of the block words, looked up once in the provider's syntax schema.
	/// </summary>
	public class SyntaxSchemaWrapper
	{
		public SyntaxSchemaWrapper(ISyntaxSchema syntaxSchema)
		{
			SyntaxSchema = syntaxSchema;
			BeginToken = syntaxSchema.GetTokenNumber("BEGIN");
			EndToken = syntaxSchema.GetTokenNumber("END");
			CaseToken = syntaxSchema.GetTokenNumber("CASE");
			WhenToken = syntaxSchema.GetTokenNumber("WHEN");
			ThenToken = syntaxSchema.GetTokenNumber("THEN");
			ElseToken = syntaxSchema.GetTokenNumber("ELSE");
			ElsIfToken = syntaxSchema.GetTokenNumber("ELSIF");
			IfToken = syntaxSchema.GetTokenNumber("IF");
			LoopToken = syntaxSchema.GetTokenNumber("LOOP");
			ArrayToken = syntaxSchema.GetTokenNumber("ARRAY");
		}

		public ISyntaxSchema SyntaxSchema { get; }

		public int BeginToken { get; }

		public int EndToken { get; }

		public int CaseToken { get; }

		public int WhenToken { get; }

		public int ThenToken { get; }

		public int ElseToken { get; }

		public int ElsIfToken { get; }

		public int IfToken { get; }

		public int LoopToken { get; }

		public int ArrayToken { get; }
	}
}
