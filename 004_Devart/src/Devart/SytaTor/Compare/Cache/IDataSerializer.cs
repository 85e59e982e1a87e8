namespace Devart.SytaTor.Compare.Cache
{
	/// <summary>
	/// Writes a compared row's value as text (for reports and the result's cells).
	/// </summary>
	public interface IDataSerializer
	{
		string Serialize(object value);
	}
}
