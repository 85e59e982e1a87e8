// Stands in for DevExpress's DevExpress.XtraEditors.Controls.BorderStyles (DevExpress is not to be used):
// an editor's border, kept by its settings.
namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles
    {
        Default,
        NoBorder,
        Simple,
        Flat
    }
}
