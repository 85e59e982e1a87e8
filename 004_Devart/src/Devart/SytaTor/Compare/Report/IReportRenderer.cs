namespace Devart.SytaTor.Compare.Report
{
	/// <summary>
	/// Writes a comparison's report to its options' file.
	/// </summary>
	public interface IReportRenderer
	{
		void Render();
	}
}
