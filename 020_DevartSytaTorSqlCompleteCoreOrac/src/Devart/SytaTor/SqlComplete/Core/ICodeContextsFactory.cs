using Devart.SytaTor.SqlComplete.Core.Contexts;

namespace Devart.SytaTor.SqlComplete.Core
{
	/// <summary>
	/// Makes the context that lists what may be offered in a kind of place.
	/// </summary>
	public interface ICodeContextsFactory
	{
		ICodeContext CreateContext(CodeContexts contextType, string languageName = null);
	}
}
