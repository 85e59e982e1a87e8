namespace Devart.SytaTor
{
	/// <summary>
	/// What a synchronization (or a data population) makes of its script: runs it on the target
	/// (Execute), writes it (Script), or synchronizes the data only.
	/// </summary>
	public enum SynchronizeType
	{
		Execute,
		Script,
		DataOnly
	}
}
