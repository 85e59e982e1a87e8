namespace Devart.SytaTor.Documenter
{
	/// <summary>
	/// Writes an object's description back to its server.
	/// </summary>
	public interface IDescriptionSaveController
	{
		void Save(IDataConnection connection, IDocModel model, string description);
	}
}
