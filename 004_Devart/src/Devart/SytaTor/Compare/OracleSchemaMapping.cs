using Devart.Shell;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// The Oracle schema mapping: a source schema is paired with the target schema of its name, as
	/// the base does (Oracle schemas are users, named in capitals).
	/// </summary>
	public class OracleSchemaMapping<T> : SchemaMapping<T> where T : IComparisonObject
	{
		public OracleSchemaMapping(IIocContainer container) : base(container)
		{
		}
	}
}
