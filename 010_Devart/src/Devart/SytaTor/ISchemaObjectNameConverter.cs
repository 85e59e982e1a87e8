namespace Devart.SytaTor
{
	/// <summary>
	/// A provider's quoting of object names.
	/// </summary>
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

		bool IsQuoted(string name);
		string ClearQuotes(string name);
	}
}
