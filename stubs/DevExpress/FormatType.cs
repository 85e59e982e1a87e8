// Stands in for DevExpress's DevExpress.Utils.FormatType (DevExpress is not to be used): the kind of
// formatting a FormatInfo does; Custom has its Format's custom formatter make the text.
namespace DevExpress.Utils
{
    public enum FormatType
    {
        None,
        Numeric,
        DateTime,
        Custom
    }
}
