namespace Devart.SytaTor.DbObjectModels
{
	/// <summary>
	/// The server the models were read from.
	/// </summary>
	public abstract class ServerModel : DbObjectModel
	{
		protected ServerModel(ILocation location)
			: base(null, location, DbObjectType.Server)
		{
		}

		public string ServerName { get; set; }

		public int ServerVersion { get; set; }

		public string CurrentUser { get; set; }
	}
}
