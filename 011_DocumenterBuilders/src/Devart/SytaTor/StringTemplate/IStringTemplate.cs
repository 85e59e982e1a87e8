using System.Collections.Generic;

namespace Devart.SytaTor.StringTemplate
{
	/// <summary>
	/// Fills a text's conditional parts: between the start and end marks, if(name) keeps the text
	/// up to the matching endif when the argument is true.
	/// </summary>
	public interface IStringTemplate
	{
		string Format(string text, IEnumerable<KeyValuePair<string, object>> args, char startMark, char endMark);
	}
}
