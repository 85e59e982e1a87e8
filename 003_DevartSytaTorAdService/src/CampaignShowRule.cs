namespace Devart.SytaTor.Ad.Service
{
    /// <summary>
    /// Decides whether a campaign may be shown now, from the campaign and what is known of its showings.
    /// </summary>
    internal abstract class CampaignShowRule
    {
        protected CampaignShowRule(Devart.SytaTor.Ad.Model.Campaign campaign, Devart.SytaTor.Ad.Model.ShowInfo showInfo)
        {
            Campaign = campaign;
            ShowInfo = showInfo;
        }

        protected Devart.SytaTor.Ad.Model.Campaign Campaign { get; }

        protected Devart.SytaTor.Ad.Model.ShowInfo ShowInfo { get; }

        public abstract bool CanShow();
    }
}
