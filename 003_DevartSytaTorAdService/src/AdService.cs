using Devart.SytaTor.Ad.Model;

namespace Devart.SytaTor.Ad.Service
{
    /// <summary>
    /// Stand-in for the ad service, whose campaigns come from an ad server that isn't here: it shows
    /// nothing and only asks the campaign's show rule (the one rule there is) whether it may be shown.
    /// </summary>
    internal class AdService
    {
        public bool CanShow(Campaign campaign, ShowInfo showInfo) => new AlwaysShowRule(campaign, showInfo).CanShow();
    }
}
