namespace Devart.SytaTor.DataGeneration.Interfaces
{
	/// <summary>
	/// Formats a generated value for the preview grid.
	/// </summary>
	public interface IDgPreviewFormatter
	{
		object Format(object value);
	}
}
