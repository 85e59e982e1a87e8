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
		NoDblQuotes = 256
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
	}
}
