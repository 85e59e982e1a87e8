// Stands in for DevExpress's DevExpress.Utils.HorzAlignment (DevExpress is not to be used): where a
// thing sits across its space; Default leaves it to the owner's usual place.
namespace DevExpress.Utils
{
    public enum HorzAlignment
    {
        Default,
        Near,
        Center,
        Far
    }
}
