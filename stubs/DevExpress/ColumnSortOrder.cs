// Stands in for DevExpress's DevExpress.Data.ColumnSortOrder (DevExpress is not to be used): how a
// grid's column sorts the rows.
namespace DevExpress.Data
{
    public enum ColumnSortOrder
    {
        None,
        Ascending,
        Descending
    }
}
