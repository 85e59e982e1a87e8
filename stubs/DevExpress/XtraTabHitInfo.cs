// Stands in for DevExpress's DevExpress.XtraTab.ViewInfo.XtraTabHitInfo (DevExpress is not to be used):
// what lies at a point of an XtraTabControl. 017's usings name the namespace but use none of its types.
namespace DevExpress.XtraTab.ViewInfo
{
    public class XtraTabHitInfo
    {
        /// <summary>
        /// The page whose header is at the point, or null.
        /// </summary>
        public XtraTabPage Page { get; set; }
    }
}
