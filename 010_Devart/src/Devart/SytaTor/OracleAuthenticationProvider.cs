using System.Collections.Generic;
using Devart.Data.Oracle;

namespace Devart.SytaTor
{
	/// <summary>
	/// An Oracle connection logs on with its connection string's User Id and Password, those it
	/// has.
	/// </summary>
	internal class OracleAuthenticationProvider : IAuthenticationProvider
	{
		public IEnumerable<ICredential> GetCredentials(IDataConnectionSupport connectionSupport)
		{
			var builder = new OracleConnectionStringBuilder(connectionSupport.ConnectionString);
			var credentials = new List<ICredential>();
			foreach (string name in new[] { "User Id", "Password" })
			{
				if (builder.TryGetValue(name, out object value))
					credentials.Add(new Credential(name, System.Convert.ToString(value)));
			}
			return credentials;
		}
	}
}
