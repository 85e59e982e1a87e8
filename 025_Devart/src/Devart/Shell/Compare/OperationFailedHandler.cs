namespace Devart.Shell.Compare
{
	/// <summary>
	/// Represents the method that handles a failed operation; setting Handled keeps the exception
	/// from being thrown again.
	/// </summary>
	public delegate void OperationFailedHandler(object sender, OperationFailedEventArgs e);
}
