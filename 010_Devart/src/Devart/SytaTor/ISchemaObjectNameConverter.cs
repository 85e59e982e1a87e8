using System;

namespace Devart.SytaTor
{
	/// <summary>
	/// A provider's quoting of object names.
	/// </summary>
	[Flags]
	public enum ValidateOptions
	{
		None = 0,
		/// <summary>
		/// The name is taken as written, not folded to upper case.
		/// </summary>
		CaseSensitive = 1,
		/// <summary>
		/// A quoted name loses its quotes.
		/// </summary>
		Unquote = 2,
		/// <summary>
		/// The name is folded to upper case unless quoted.
		/// </summary>
		Normalize = 4,
		/// <summary>
		/// The name keeps the case it was typed in, even with Normalize.
		/// </summary>
		AsTypedOption = 8,
		/// <summary>
		/// The name is one identifier (its dots are its own), quoted unless it is a regular one.
		/// </summary>
		QuoteNonRegularNamesOption = 16,
		/// <summary>
		/// An empty name gives an empty text; without it AsTypedOption and
		/// QuoteNonRegularNamesOption refuse an empty name.
		/// </summary>
		SkipEmptyNameCheckOption = 32,
		/// <summary>
		/// A name that starts with a double quote is refused.
		/// </summary>
		NoStartWithQuote = 64,
		/// <summary>
		/// A name that ends with a double quote is refused.
		/// </summary>
		NoEndWithQuote = 128,
		/// <summary>
		/// A name that holds a double quote is refused.
		/// </summary>
		NoDblQuotes = 256,
		/// <summary>
		/// Each identifier is quoted unless it is a regular one.
		/// </summary>
		IdentifierQuoting = 512,
		/// <summary>
		/// The name is one identifier, its dots its own (a local name, not qualified).
		/// </summary>
		UseLocalName = 1024,
		/// <summary>
		/// The same as UseLocalName: the name is one identifier.
		/// </summary>
		SingleName = UseLocalName,
		/// <summary>
		/// A regular identifier (a letter, then letters, digits, _ $ #; folded to upper case) is
		/// taken.
		/// </summary>
		RegularIdentifiers = 2048,
		/// <summary>
		/// An irregular identifier (quoted, or holding other characters) is taken, quoted.
		/// </summary>
		IrregularIdentifiers = 4096,
		/// <summary>
		/// A word the server reserves is taken, quoted. With any of the three identifier kinds, a
		/// name of a kind not given is refused.
		/// </summary>
		KeywordIdentifiers = 8192,
		/// <summary>
		/// A double quote in the name is doubled, and the name quoted.
		/// </summary>
		DoubleQuota = 16384,
		/// <summary>
		/// A name holding characters a regular identifier has not is quoted.
		/// </summary>
		SpecialChars = 32768,
		/// <summary>
		/// A name holding lower-case letters is quoted, keeping its case.
		/// </summary>
		MixCase = 65536,
		/// <summary>
		/// The name is one identifier, quoted unless it is a regular one.
		/// </summary>
		ToSingleQuote = 131072,
		/// <summary>
		/// The spaces around the name are left out.
		/// </summary>
		TrimBeginningAndEnding = 262144,
		/// <summary>
		/// An unquoted name is folded to upper case.
		/// </summary>
		ToUpperUnquoted = 524288
	}

	public interface ISchemaObjectNameConverter
	{
		/// <summary>
		/// The qualified name of the parts given (empty ones left out), each quoted where needed.
		/// </summary>
		string Build(params string[] names);

		/// <summary>
		/// The value as the inside of a string literal.
		/// </summary>
		string DoubleStringQuote(string value);

		/// <summary>
		/// The name as a statement takes it, quoted where needed. A name the options refuse
		/// throws a MessageException.
		/// </summary>
		string Validate(string name, ValidateOptions options, IServerInformation serverInformation = null);

		string Validate(string name, IServerInformation serverInformation);

		/// <summary>
		/// The parts of a qualified name (split at the dots outside quotes), trimmed, empty ones
		/// left out if asked.
		/// </summary>
		string[] Split(string name, bool trim, bool removeEmpty);

		bool IsQuoted(string name);
		string ClearQuotes(string name);

		/// <summary>
		/// The name as the catalog keeps it: a quoted one unquoted, an unquoted one in upper case.
		/// </summary>
		string NormalizeObjectName(string name);
	}
}
