namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// A data synchronization (or population): its two sides, and whether the source's rows go to
	/// the target (else the other way).
	/// </summary>
	public interface IDataSynchronization
	{
		IMetadataProvider SourceProvider { get; }

		IMetadataProvider TargetProvider { get; }

		bool SourceToTargetDirection { get; }
	}
}
