/*
 * Creates one Oracle profile model per row and places it directly under the server root model,
 * which is taken in BeforeFetch.
 */
using System.Data;
using System.Diagnostics.CodeAnalysis;

using Devart.SytaTor;
using Devart.SytaTor.DbObjectModels;
using Devart.SytaTor.DbObjectModels.Oracle;

namespace DocumenterBuilders
{
  internal class ProfileReader : OracleReaderBase
	{
    public static string ProfileName = "Profile";

		private IDbObjectModel serverModel;

		public ProfileReader()
			: base(ProfileName)
		{
		}

		public override string GetQuery(string commandText)
		{
			return BuildQuery("Profile", commandText);
		}

		/// <summary>
		/// Read uses the server model stored here, so BeforeFetch must run before the first row.
		/// </summary>
		public override void BeforeFetch()
		{
			base.BeforeFetch();
			this.serverModel = base.Context.GetRootModel(DbObjectType.Server);
		}

		public override void Read(IDataReader reader)
		{
			var model = new OracleProfileModel(
				new ObjectModelName(Context.NameConverter, null),
				GetModelContext());

			model.Name = reader.GetString(reader.GetOrdinal("profile"));
			model.RootUID = model.ParentUID = serverModel.UID;
			// The parent reference carries only the Server object type and no name.
			model.Parent = new DbObjectReference()
				{
					ObjectType = DbObjectType.Server
				};

			AddModelToRepository(model, null);
		}
	}
}
