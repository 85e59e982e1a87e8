/*
 * Supplies the schema list for the script and export pages under the provider in ProviderId.
 * GetDatabases lists every USERNAME in ALL_USERS, sorted by name.
 */
using System;
using System.Collections.Generic;
using Devart.Shell;
using Devart.SytaTor.SchemaTools.Wizards.ViewModels;
using Devart.SytaTor.Utils;

namespace Devart.SytaTor.SchemaTools.Oracle
{
	/// <summary>
	/// The Oracle connections and their schemas (the users of ALL_USERS).
	/// </summary>
	internal class OracleExecuteScriptConnectionViewModel : ExecuteScriptConnectionViewModelBase
	{
		public OracleExecuteScriptConnectionViewModel(IIocContainer container)
			: base(container)
		{
		}

		protected override Guid ProviderId => Constants.OracleProviderId;

		/// <summary>
		/// Collects the first column of each row in query order; no rows give an empty list. Query
		/// errors are not caught here; both connection pages catch DbException around this call.
		/// </summary>
		public override IList<string> GetDatabases(IDataConnectionSupport connectionSupport)
		{
			var schemas = new List<string>();
			QueryHelper.ExecuteReader(connectionSupport, "SELECT USERNAME FROM ALL_USERS ORDER BY USERNAME", reader =>
			{
				while (reader.Read())
				{
					schemas.Add(reader.GetString(0));
				}
			}, null);
			return schemas;
		}
	}
}
