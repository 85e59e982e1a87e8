namespace Devart.SytaTor.UI.CommandLineSettingsEditor
{
	/// <summary>
	/// Whether an attribute of a command line can be written, given the command's parameters.
	/// </summary>
	public delegate bool AttributeDependencyChecker(ConnectableCommandLineParameters parameters);
}
