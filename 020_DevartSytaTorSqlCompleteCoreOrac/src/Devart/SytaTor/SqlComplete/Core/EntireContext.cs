using System.Collections.Generic;
using System.Drawing;
using Devart.Shell;
using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.SqlComplete.Core.Contexts;
using Devart.SytaTor.SqlComplete.Core.Search;

namespace Devart.SytaTor.SqlComplete.Core
{
	/// <summary>
	/// All that context detection found at a caret: the kind of place (CodeContext), the name
	/// being typed (the qualifiers in InputName, the last part typed so far in Prefix), the
	/// statement around the caret, and the names the statement declares itself (FROM-clause
	/// aliases).
	/// </summary>
	public class EntireContext
	{
		public EntireContext()
		{
			InputName = new List<string>();
			Prefix = string.Empty;
			LocalDeclarations = new List<IDeclaration>();
		}

		public ICodeContext CodeContext { get; set; }

		public ISyntaxContext SyntaxContext { get; set; }

		public TextSpan StatementSpan { get; set; }

		public IList<string> InputName { get; set; }

		public string Prefix { get; set; }

		public Point Position { get; set; }

		public ScriptScopeType ScopeType { get; set; }

		public IList<IDeclaration> LocalDeclarations { get; set; }
	}
}
