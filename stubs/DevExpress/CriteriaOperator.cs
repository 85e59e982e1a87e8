// Stands in for DevExpress's DevExpress.Data.Filtering.CriteriaOperator (DevExpress is not to be used):
// the base of a filter condition. 017's usings name the namespace but use none of its types, and the
// stand-ins filter no rows, so no condition is made from it.
namespace DevExpress.Data.Filtering
{
    public abstract class CriteriaOperator
    {
    }
}
