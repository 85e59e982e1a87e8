using System.Collections.Generic;

namespace Devart.SytaTor
{
	/// <summary>
	/// What a connection logs on with: its credentials ("User Id", "Password").
	/// </summary>
	public interface IAuthenticationProvider
	{
		IEnumerable<ICredential> GetCredentials(IDataConnectionSupport connectionSupport);
	}
}
