namespace Devart.SytaTor
{
	/// <summary>
	/// How a LOB value is shown: as text, as XML text, or as its bytes.
	/// </summary>
	public enum LobFormat
	{
		Text,
		Xml,
		Binary
	}
}
