// Stands in for DevExpress's DevExpress.Utils.EditorShowMode (DevExpress is not to be used): when a
// grid's cell editor opens.
namespace DevExpress.Utils
{
    public enum EditorShowMode
    {
        Default,
        MouseDown,
        MouseUp,
        Click,
        MouseDownFocused
    }
}
