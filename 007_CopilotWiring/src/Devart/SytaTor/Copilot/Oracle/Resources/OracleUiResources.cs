/*
 * Supplies UI wording in which the Database label reads as the glossary term for schema.
 */
using Devart.SytaTor.Copilot.Resources;
using Devart.Shell;
using System.Diagnostics.CodeAnalysis;

namespace Devart.SytaTor.Copilot.Oracle.Resources
{
	public class OracleUiResources : IUiResources
	{
		public string Database => GlossaryRes.Schema;
	}
}
