namespace Devart.SytaTor.Documenter
{
	/// <summary>
	/// A part of the documentation that may be left out of the document.
	/// </summary>
	public interface IIncludable
	{
		bool Included { get; set; }
	}
}
