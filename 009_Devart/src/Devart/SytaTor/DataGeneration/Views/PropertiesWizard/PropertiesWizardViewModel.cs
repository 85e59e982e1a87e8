namespace Devart.SytaTor.DataGeneration.Views.PropertiesWizard
{
	/// <summary>
	/// What the data generator's properties wizard chooses: the connection and the schemas
	/// (DatabaseName, a string[]; null until chosen, and again when the connection changes).
	/// Modified tells whether the user changed them since ResetModified.
	/// </summary>
	public class PropertiesWizardViewModel
	{
		private IDataConnection dataConnection;
		private object databaseName;

		public IDataConnection DataConnection
		{
			get => dataConnection;
			set
			{
				if (dataConnection == value)
				{
					return;
				}
				dataConnection = value;
				databaseName = null;
				Modified = true;
			}
		}

		public object DatabaseName
		{
			get => databaseName;
			set
			{
				databaseName = value;
				Modified = true;
			}
		}

		public bool Modified { get; private set; }

		public void ResetModified()
		{
			Modified = false;
		}
	}
}
