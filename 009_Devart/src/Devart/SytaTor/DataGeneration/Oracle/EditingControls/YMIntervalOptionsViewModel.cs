/*
 * Backs the settings panel for generating Oracle year-to-month interval values, reading and
 * writing a YMIntervalGeneratorOptions object. Neither randomization setter turns its flag off
 * while the other part is not randomized. Year controls are enabled only when both allowed year
 * bounds are non-zero, and switching sequential mode on turns both flags on. The increment is
 * edited as separate year and month parts of the YMInterval held in the options.
 */
using System.ComponentModel;
using Devart.SytaTor.DataGeneration.Views;
using System.Data.SqlTypes;
using Devart.SytaTor.DataGeneration.Generators.Oracle;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.DataGeneration.Oracle.Options;
using Devart.SytaTor.DataGeneration.Oracle.Views;

namespace Devart.SytaTor.DataGeneration.Oracle.EditingControls {
    internal class YMIntervalOptionsViewModel : GeneratorOptionsViewModel {
        private YMIntervalGeneratorOptions _options;

        public YMIntervalOptionsViewModel(IGeneratorOptions c)
            : base(c) {
            // The options must be a YMIntervalGeneratorOptions, or the cast throws
            // InvalidCastException.
            _options = (YMIntervalGeneratorOptions)c;
        }

        [Bindable(true)]
        public int MonthIncrement {
            get {
                return ((YMInterval)_options.Increment).Month;
            }

            // Changes the Month of the YMInterval already stored in Increment. No new increment is
            // assigned to the options.
            set {
                ((YMInterval)_options.Increment).Month = value;
                OnPropertyChanged("MonthIncrement");
            }
        }

        [Bindable(true)]
        public int YearIncrement {
            get {
                return ((YMInterval)_options.Increment).Year;
            }

            set {
                ((YMInterval)_options.Increment).Year = value;
                OnPropertyChanged("YearIncrement");
            }
        }

        [Bindable(true)]
        public int MinYear {
            get {
                return _options.MinYear;
            }

            set {
                _options.MinYear = value;
                OnPropertyChanged("MinYear");
            }
        }

        public int MinYearValue {
            get {
                return _options.MinAllowedYear;
            }
        }

        [Bindable(true)]
        public int MaxYear {
            get {
                return _options.MaxYear;
            }

            set {
                _options.MaxYear = value;
                OnPropertyChanged("MaxYear");
            }
        }

        public int MaxYearValue {
            get {
                return _options.MaxAllowedYear;
            }
        }

        [Bindable(true)]
        public int MinMonth {
            get {
                return _options.MinMonth;
            }

            set {
                _options.MinMonth = value;
                OnPropertyChanged("MinMonth");
            }
        }

        public int MinMonthValue {
            get {
                return _options.MinAllowedMonth;
            }
        }

        [Bindable(true)]
        public int MaxMonth {
            get {
                return _options.MaxMonth;
            }

            set {
                _options.MaxMonth = value;
                OnPropertyChanged("MaxMonth");
            }
        }

        public int MaxMonthValue {
            get {
                return _options.MaxAllowedMonth;
            }
        }

        [Bindable(true)]
        public bool IsRandomizeYear {
            get {
                // Reads false when year editing is disabled, even if the stored flag is true.
                return _options.IsRandomizeYear && MinYearEnabled;
            }

            set {
                // Turning year on always succeeds. Turning it off is ignored unless month is
                // randomized, so this setter never leaves both parts off.
                if (value || IsRandomizeMonth) {
                    _options.IsRandomizeYear = value;
                    OnPropertyChanged("IsRandomizeYear");
                }
            }
        }

        [Bindable(true)]
        public bool IsRandomizeMonth {
            get {
                return _options.IsRandomizeMonth;
            }

            set {
                // The check goes through the IsRandomizeYear getter. When year editing is
                // disabled, month cannot be turned off even if the stored year flag is set.
                if (value || IsRandomizeYear) {
                    _options.IsRandomizeMonth = value;
                    OnPropertyChanged("IsRandomizeMonth");
                }
            }
        }

        [Bindable(true)]
        public bool MaxYearEnabled {
            get {
                return MinYearEnabled && (IsRandomizeYear || SequentialDistributionMode);
            }
        }

        [Bindable(true)]
        public bool MinYearEnabled {
            get {
                // If either allowed bound is zero, year editing is disabled. For example,
                // MinAllowedYear 0 with MaxAllowedYear 99 disables it.
                return MaxYearValue != 0 && MinYearValue != 0;
            }
        }

        [Bindable(true)]
        public bool MaxMonthEnabled {
            get {
                // Unlike the year, the month bound has no allowed-range check here.
                return IsRandomizeMonth || SequentialDistributionMode;
            }
        }

        [Bindable(true)]
        public override bool SequentialDistributionMode {
            get {
                return base.SequentialDistributionMode;
            }

            set {
                base.SequentialDistributionMode = value;
                // Both flags are turned on through their setters, which always accept true.
                // Turning sequential mode off leaves them unchanged.
                if (value) {
                    IsRandomizeYear = true;
                    IsRandomizeMonth = true;
                }
            }
        }

        public override Devart.SytaTor.DataGeneration.Interfaces.IValueDistributionView GetValueDistributionView() {
            return new IntervalDistributionView();
        }
    }
}
