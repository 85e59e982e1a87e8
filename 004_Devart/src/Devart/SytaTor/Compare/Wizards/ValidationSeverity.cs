namespace Devart.SytaTor.Compare.Wizards
{
	/// <summary>
	/// How bad a check's finding is.
	/// </summary>
	public enum ValidationSeverity
	{
		OK,
		Warning,
		Error
	}
}
