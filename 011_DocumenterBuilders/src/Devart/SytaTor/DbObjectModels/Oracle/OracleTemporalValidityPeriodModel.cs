namespace Devart.SytaTor.DbObjectModels.Oracle
{
	/// <summary>
	/// A table's temporal validity period (PERIOD FOR): its start and end columns.
	/// </summary>
	public class OracleTemporalValidityPeriodModel : DbObjectModel
	{
		private IDbObjectReference startColumn;
		private IDbObjectReference endColumn;

		public OracleTemporalValidityPeriodModel(ObjectModelName name, ILocation location)
			: base(name, location, DbObjectType.Period)
		{
		}

		public IDbObjectReference StartColumn
		{
			get
			{
				return startColumn;
			}
			set
			{
				SetReference(ref startColumn, value);
			}
		}

		public IDbObjectReference EndColumn
		{
			get
			{
				return endColumn;
			}
			set
			{
				SetReference(ref endColumn, value);
			}
		}
	}
}
