using System.Data;

namespace Devart.SytaTor.Data
{
	/// <summary>
	/// A server connection as IDataConnectionSupport.LockConnection hands it out.
	/// </summary>
	public interface IDbConnectionExtension : IDbConnection
	{
	}

	/// <summary>
	/// A command made by IDataConnectionSupport.CreateCommand; its Connection is a locked one.
	/// </summary>
	public interface IDbCommandExtension : IDbCommand
	{
		/// <summary>
		/// Whether the parameters that the text names and the command lacks are bound (as NULL).
		/// </summary>
		bool ParameterCheck { get; set; }
	}
}
