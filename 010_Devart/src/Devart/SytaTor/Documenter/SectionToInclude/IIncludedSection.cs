namespace Devart.SytaTor.Documenter.SectionToInclude
{
	/// <summary>
	/// What a documentation includes, by uid (UidHelper): an object, or a section as the object's
	/// uid, '.', the section's name.
	/// </summary>
	public interface IIncludedSection
	{
		/// <summary>
		/// Whether the uid is included; null when it isn't said.
		/// </summary>
		bool? IsIncluded(string uid);
	}
}
