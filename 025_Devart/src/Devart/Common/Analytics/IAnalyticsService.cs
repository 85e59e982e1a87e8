namespace Devart.Common.Analytics
{
	/// <summary>
	/// Usage statistics: an event with its properties.
	/// </summary>
	public interface IAnalyticsService
	{
		void Track(string eventName, object properties);
	}
}
