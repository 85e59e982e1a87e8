/*
 * Builds the editor control in which a user types a constant value for an Oracle column, choosing
 * the control by the column's type name. Numeric types get a spin editor. Its mask comes from
 * GetMask and its range from GetTypeProperties, and both of these ask the column-type helper
 * resolved in the constructor. Date and timestamp types get date editors with typing disabled, and
 * any other type falls back to the base view model's control.
 */
using Devart.SytaTor.DataGeneration.Views;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.Shell;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using Devart.SytaTor.DataGeneration.Options;
using Devart.Windows.Forms.XtraEditors;
using DevExpress.XtraEditors.Repository;
using Devart.SytaTor.DataGeneration.DataSources;
using DevExpress.XtraEditors.Controls;

namespace Devart.SytaTor.DataGeneration.Oracle.EditingControls {
    internal class DSConstantGeneratorViewModel : ConstantGeneratorViewModel {
        private IDgColumnTypeHelper _helper;
        public DSConstantGeneratorViewModel(IGeneratorOptions c)
            : base(c) {
            // The options object must be a GeneratorOptions, or the cast throws
            // InvalidCastException. GetMask and GetTypeProperties both depend on the helper
            // resolved here.
            _helper = ((GeneratorOptions)options).Container.Resolve<IDgColumnTypeHelper>();
        }

        public override BaseEdit GetUserDefinedConstantControl() {
            switch (options.ColumnType.Name) {
                case "NUMBER":
                case "FLOAT":
                case "BINARY_FLOAT":
                case "BINARY_DOUBLE": {
                        var texteditor = new SpinEdit() {
                            Properties =
                                {
                                    AllowNullInput = DefaultBoolean.False,
                                    EditMask = GetMask(options.ColumnType),
                                    IsFloatValue = true,
                                    ValidateOnEnterKey = true
                                }
                        };

                        // The display format reuses the edit mask, so the value is shown the same
                        // way while editing and when idle.
                        texteditor.Properties.DisplayFormat.FormatString = texteditor.Properties.EditMask;
                        texteditor.Properties.Mask.UseMaskAsDisplayFormat = true;
                        decimal increment, maxValue, minValue;
                        // The bounds come from the helper for this column type, and the step is
                        // fixed at 1, so each spin click moves the value by one whatever the
                        // column's scale.
                        GetTypeProperties(options.ColumnType, out increment, out minValue, out maxValue);
                        texteditor.Properties.Increment = increment;
                        texteditor.Properties.MinValue = minValue;
                        texteditor.Properties.MaxValue = maxValue;
                        return texteditor;
                    }
                case "DATE":
                case "TIMESTAMP":
                // These three types share one editor, whose calendar edits the time part as hours,
                // minutes and seconds.
                case "TIMESTAMP WITH LOCAL TIME ZONE": {
                        var dateEdit = new DDateEdit {
                            Properties =
                                {
                                    AllowNullInput = DefaultBoolean.False,
                                    CalendarTimeEditing = DefaultBoolean.True,
                                    CalendarView = CalendarView.Classic,
                                    TextEditStyle = TextEditStyles.DisableTextEditor,
                                    ValidateOnEnterKey = true,
                                    DisplayFormat = {FormatString = GetMask(options.ColumnType)},
                                    EditMask = GetMask(options.ColumnType),
                                    CalendarTimeProperties = { EditMask = "HH:mm:ss" }
                                }
                        };
                        return dateEdit;
                    }
                // Only this type gets the offset-aware editor. When the helper reports the type as
                // date-time-offset, its mask from GetMask includes milliseconds.
                case "TIMESTAMP WITH TIME ZONE": {
                        var dateEdit = new DDateTimeOffsetEdit() {
                            Properties =
                                {
                                    AllowNullInput = DefaultBoolean.False,
                                    TextEditStyle = TextEditStyles.DisableTextEditor,
                                    ValidateOnEnterKey = true,
                                    DisplayFormat = { FormatString = GetMask(options.ColumnType) },
                                    EditMask = GetMask(options.ColumnType)
                                }
                        };
                        return dateEdit;
                    }
                default:
                    return base.GetUserDefinedConstantControl();
            }
        }

        protected override void GetTypeProperties(DgColumnType c, out decimal increment, out decimal minValue, out decimal maxValue) {
            var val = _helper.GetMinMaxValues(c);
            // Item1 is taken as the lower bound and Item2 as the upper one. Both are converted to
            // decimal because the spin editor's limits are decimals.
            minValue = System.Convert.ToDecimal(val.Item1);
            maxValue = System.Convert.ToDecimal(val.Item2);
            increment = 1;
        }

        private string GetMask(DgColumnType c) {
            // The order of checks matters. An integer column returns an empty mask before any
            // other test. BINARY_FLOAT and BINARY_DOUBLE get the general "G" format before the
            // numeric check could send them to OracleProvider.GetMask.
            if (_helper.IsInteger(c)) {
                return string.Empty;
            }
            if (string.Equals(c.Name, "BINARY_FLOAT") || string.Equals(c.Name, "BINARY_DOUBLE")) {
                return "G";
            }
            if (_helper.IsNumeric(c)) {
                return OracleProvider.GetMask(c);
            }
            // The date-time-offset test runs before the plain date-time one, so a type for which
            // the helper reports both gets the format with milliseconds.
            if (_helper.IsDateTimeOffset(c)) {
                return "dd/MM/yyyy HH:mm:ss.fff";
            }
            if (_helper.IsDateTime(c)) {
                return "dd/MM/yyyy HH:mm:ss";
            }
            return string.Empty;
        }
    }
}
