namespace Devart.SytaTor.DbObjectModels
{
	public class TriggerModel : DbObjectModel
	{
		private IDbObjectReference target;

		public TriggerModel(ObjectModelName name, ILocation location)
			: base(name, location, DbObjectType.Trigger)
		{
		}

		/// <summary>
		/// The object the trigger is on: a table or view, a schema or the server.
		/// </summary>
		public IDbObjectReference Target
		{
			get
			{
				return target;
			}
			set
			{
				SetReference(ref target, value);
			}
		}

		public bool Enabled { get; set; }
	}
}
