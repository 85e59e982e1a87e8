namespace Devart.SytaTor.CompileManager
{
	/// <summary>
	/// Where an object's compilation stands.
	/// </summary>
	internal enum CompileStatus
	{
		Started,
		Completed,
		Failed
	}

	internal enum CompileStage
	{
		Initializing
	}

	internal enum CompileObjectState
	{
		Processed
	}

	/// <summary>
	/// Whether a listed object has errors (status other than VALID).
	/// </summary>
	internal enum ItemError
	{
		Empty,
		Incorrect
	}
}
