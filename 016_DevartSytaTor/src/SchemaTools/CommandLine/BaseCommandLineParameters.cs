using System;
using System.Windows.Forms;

namespace Devart.SytaTor.SchemaTools
{
	/// <summary>
	/// The options of a schema tool's console command, as "save as command line" writes them: the
	/// provider, the connection (its connection string is the /connection option) and the database.
	/// </summary>
	public class BaseCommandLineParameters : ConnectableCommandLineParameters
	{
		private IDataConnectionSupport connection;

		public Guid ProviderId { get; set; }

		public IDataConnectionSupport Connection
		{
			get
			{
				return connection;
			}
			set
			{
				connection = value;
				ConnectionString = value?.ConnectionString;
			}
		}

		public string DatabaseName { get; set; }

		/// <summary>
		/// The window the editor of the command line shows in.
		/// </summary>
		public IWin32Window Parent { get; set; }
	}
}
