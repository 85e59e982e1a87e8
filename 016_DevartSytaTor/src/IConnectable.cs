namespace Devart.SytaTor
{
	/// <summary>
	/// A window working on a connection the user may change.
	/// </summary>
	public interface IConnectable
	{
		IDataConnectionSupport ConnectionSupport { get; set; }
	}
}
