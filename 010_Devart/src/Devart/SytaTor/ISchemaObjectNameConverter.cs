using System;

namespace Devart.SytaTor
{
	/// <summary>
	/// A provider's quoting of object names.
	/// </summary>
	[Flags]
	public enum ValidateOptions
	{
		None = 0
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
		/// The name as a statement takes it, quoted where needed.
		/// </summary>
		string Validate(string name, ValidateOptions options, IServerInformation serverInformation);

		bool IsQuoted(string name);
		string ClearQuotes(string name);
	}
}
