using Devart.SytaTor.DbObjects;

namespace Devart.SytaTor.Wizards.Export
{
	/// <summary>
	/// The exp utility wizard as the table and finish pages see it: the connection and schema, the
	/// tables (ExpName) and row query (QueryTables) chosen, and the outcome.
	/// </summary>
	internal interface IExportWizard
	{
		IDataConnectionSupport ConnectionSupport { get; }

		DbObject Schema { get; }

		int ClientVersionNumber { get; }

		string ExpName { get; set; }

		string QueryTables { get; set; }

		/// <summary>
		/// Whether the utility was started (its log can be shown).
		/// </summary>
		bool ProcessStarted { get; }

		/// <summary>
		/// Whether the utility's output is shown once it has run.
		/// </summary>
		bool UseTempFile { get; set; }

		string ResultMessage { get; }
	}
}
