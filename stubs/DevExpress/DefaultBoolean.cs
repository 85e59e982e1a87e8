// Stands in for DevExpress's DevExpress.Utils.DefaultBoolean (DevExpress is not to be used): a setting
// that is on, off, or left to the owner's (Default).
namespace DevExpress.Utils
{
    public enum DefaultBoolean
    {
        True,
        False,
        Default
    }
}
