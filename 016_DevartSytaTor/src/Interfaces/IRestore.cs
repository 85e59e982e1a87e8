using Devart.Shell;

namespace Devart.SytaTor.Interfaces.SchemaTools
{
	/// <summary>
	/// Runs a script (a schema's export) into a database: the connection's when database is null.
	/// Each statement's message and error goes to the error provider; Cancel stops the run.
	/// </summary>
	public interface IRestore
	{
		void Restore(IDataConnectionSupport connectionSupport, string database, string script, IErrorProvider errorProvider);

		void Cancel();
	}
}
