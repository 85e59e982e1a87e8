using Devart.Shell.Common;
using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.SqlComplete.Core.Contexts;

namespace Devart.SytaTor.SqlComplete.Core.Oracle.Contexts
{
	/// <summary>
	/// A code template's name: no declarations, the template keywords only.
	/// </summary>
	public class OracleTemplateContext : CodeContext
	{
		public OracleTemplateContext(CodeContexts name)
			: base(name)
		{
		}
	}
}
