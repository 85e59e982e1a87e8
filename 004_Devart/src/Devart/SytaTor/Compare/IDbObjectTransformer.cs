namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// Makes the comparable object (with its DDL) of a database object's model.
	/// </summary>
	public interface IDbObjectTransformer
	{
		IDbObject ToDbObjectFromModel(IDbObjectModel model, IServerInformation serverInformation);
	}
}
