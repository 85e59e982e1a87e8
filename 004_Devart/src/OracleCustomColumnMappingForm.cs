/*
 * Shows '*' in the column details grid for size properties that carry no value for the column's
 * type, then lets the base form build the row.
 */
using Devart.SytaTor.Compare.Wizards;
using Devart.SytaTor.DbObjects;
using Devart.Shell;

class OracleCustomColumnMappingForm : DataComparisonCustomColumnMappingForm
{
    public OracleCustomColumnMappingForm(IIocContainer container) : base(container)
    { }

    protected override object[] GetPropertyRowForColumnDetails(DbColumn sourceColumn, DbColumn targetColumn, string propName, object sourceValue, object targetValue)
    {
        // Precision becomes '*' for a float column with precision 0 and for any blob. For example,
        // a float with Precision 0 shows '*', while a float with Precision 10 keeps 10. Each side
        // is checked on its own, and a null column keeps its value.
        if (propName == "Precision")
        {
            if (sourceColumn != null && ((sourceColumn.DataType.IsFloat && sourceColumn.Precision == 0)
                || sourceColumn.DataType.IsBlob))
                sourceValue = "*";
            if (targetColumn != null && ((targetColumn.DataType.IsFloat && targetColumn.Precision == 0)
                || targetColumn.DataType.IsBlob))
                targetValue = "*";
        }
        else if (propName == "Scale")
        {
            // For floats, Scale is masked only when precision and scale are both 0; blobs are
            // always masked.
            if (sourceColumn != null && ((sourceColumn.DataType.IsFloat && sourceColumn.Precision == 0 && sourceColumn.Scale == 0)
                || sourceColumn.DataType.IsBlob))
                sourceValue = "*";

            if (targetColumn != null && ((targetColumn.DataType.IsFloat && targetColumn.Precision == 0 && targetColumn.Scale == 0)
                || targetColumn.DataType.IsBlob))
                targetValue = "*";
        }
        else if (propName == "Length")
        {
            // Length is masked only for blobs.
            if (sourceColumn != null && sourceColumn.DataType.IsBlob)
                sourceValue = "*";
            if (targetColumn != null && targetColumn.DataType.IsBlob)
                targetValue = "*";
        }

        return base.GetPropertyRowForColumnDetails(sourceColumn, targetColumn, propName, sourceValue, targetValue);
    }
}
