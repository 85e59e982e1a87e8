namespace Devart.SytaTor.DataGeneration.Views
{
	/// <summary>
	/// A wizard whose pages work through its presenter.
	/// </summary>
	public interface IPresenterHost
	{
		object Presenter { get; }
	}
}
