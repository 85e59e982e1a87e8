using Devart.Shell.Common;
using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.SqlComplete.Core.Contexts;

namespace Devart.SytaTor.SqlComplete.Core.Oracle.Contexts
{
	/// <summary>
	/// A table source of FROM or JOIN (the factory adds table functions to the class).
	/// </summary>
	public class OracleTableSourceContext : TableSourceContext
	{
		public OracleTableSourceContext(CodeContexts name)
			: base(name)
		{
		}
	}
}
