using Devart.SytaTor.DataGeneration.Options;

namespace Devart.SytaTor.DataGeneration.Generators
{
	/// <summary>
	/// Gives the values (not nulls) of a column of a table or view, or with IsTable off those of
	/// the options' query.
	/// </summary>
	[DgInfo(Name = "GeneratorNameTableValues", Description = "GeneratorDescriptionTableValues", ResourceSource = typeof(GeneratorsSR))]
	public class TableValuesGenerator : QueryValuesGenerator
	{
		public TableValuesGenerator(DatabaseTableValuesGeneratorOptions options)
			: base(options)
		{
		}

		protected override string GetQuery()
		{
			var tableOptions = (DatabaseTableValuesGeneratorOptions)options;
			if (!tableOptions.IsTable)
			{
				return base.GetQuery();
			}
			string table = string.IsNullOrEmpty(tableOptions.Schema) ? DgTable.QuoteName(tableOptions.Table) : DgTable.QuoteName(tableOptions.Schema) + "." + DgTable.QuoteName(tableOptions.Table);
			return "SELECT " + DgTable.QuoteName(tableOptions.Column) + " FROM " + table + " WHERE " + DgTable.QuoteName(tableOptions.Column) + " IS NOT NULL";
		}
	}
}
