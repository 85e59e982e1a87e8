using System;
using System.Collections.Generic;

namespace Devart.SytaTor
{
	/// <summary>
	/// The categories (environments) of a provider's connections, for the colour of their
	/// documents. The connections here carry no category: every one is in the default category (0),
	/// and Changed is not raised.
	/// </summary>
	public class CategoryHelper
	{
		public static IDictionary<Guid, CategoryHelper> Instances { get; } = new Dictionary<Guid, CategoryHelper>
		{
			{ Constants.OracleProviderId, new CategoryHelper() }
		};

		public event EventHandler Changed;

		public static int GetConnectionCategory(IDataConnectionSupport connection)
		{
			return 0;
		}
	}
}
