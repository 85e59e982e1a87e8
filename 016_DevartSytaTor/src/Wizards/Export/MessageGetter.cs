namespace Devart.SytaTor.Wizards.Export
{
	/// <summary>
	/// Gives a text when it is asked for (a utility's output).
	/// </summary>
	public delegate string MessageGetter();
}
