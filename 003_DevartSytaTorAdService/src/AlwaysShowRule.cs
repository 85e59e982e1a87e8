/*
 * Campaign show rule that permits every show, handing campaign and show info only to its base.
 */
namespace Devart.SytaTor.Ad.Service
{
    internal class AlwaysShowRule : CampaignShowRule
    {
        public AlwaysShowRule(Devart.SytaTor.Ad.Model.Campaign campaign, Devart.SytaTor.Ad.Model.ShowInfo showInfo) : base(campaign, showInfo)
        {
        }

        public override bool CanShow()
        {
            // No condition is checked here.
            return true;
        }
    }
}
