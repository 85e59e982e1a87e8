namespace Devart.SytaTor.Ad.Model
{
    /// <summary>
    /// What the ad service knows of a campaign's showings; the show rules read nothing of it yet.
    /// </summary>
    internal class ShowInfo
    {
    }
}
