/*
 * The output formats a documentation can be generated in.
 */
namespace Devart.SytaTor.Documenter
{
	public enum FileFormat
	{
		Html,
		Markdown,
		Pdf
	}
}
