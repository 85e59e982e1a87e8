namespace Devart.SytaTor.Ad.Model
{
    /// <summary>
    /// An ad campaign, as the ad service gets it from the ad server; the show rules read nothing of it yet.
    /// </summary>
    internal class Campaign
    {
    }
}
