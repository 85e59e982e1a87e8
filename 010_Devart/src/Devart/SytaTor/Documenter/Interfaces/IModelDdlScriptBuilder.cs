namespace Devart.SytaTor.Documenter.Interfaces
{
	/// <summary>
	/// The DDL script of a database object, as the provider writes it.
	/// </summary>
	public interface IModelDdlScriptBuilder
	{
		string GetScript(IServerInformation serverInfo, IDbObjectModel dbModel);
	}
}
