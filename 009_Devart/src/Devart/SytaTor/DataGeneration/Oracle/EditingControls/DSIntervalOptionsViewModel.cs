/*
 * Backs the settings panel for generating Oracle day-to-second interval values, passing most
 * properties straight to an IDSIntervalOptions object and adding rules on top. A flags field
 * mirrors which of the day, time and fraction parts are randomized. The setters for those parts
 * refuse to clear the last one still randomized, and they then swap the bounds of the time or
 * fraction range when the minimum day is negative. Turning sequential mode on forces day and time
 * randomization on. The increment is edited through separate day and time-of-day properties that
 * rebuild its TimeSpan.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Devart.SytaTor.DataGeneration.Enums;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.DataGeneration.Views;
using Devart.SytaTor.DataGeneration.Oracle.Interfaces;

namespace Devart.SytaTor.DataGeneration.Oracle.EditingControls {
    internal class DSIntervalOptionsViewModel : GeneratorOptionsViewModel, IDateTimeSequentialDistributionViewModel
    {
        private IDSIntervalOptions options;
        /// <summary>
        /// Kept in step with the three IsRandomize flags of the options, because each setter
        /// changes its bit together with its flag. Comparing the field against a single bit
        /// therefore tells whether that part is the only one randomized.
        /// </summary>
        private DateTimeType _randomizedParts;

        public DSIntervalOptionsViewModel(IGeneratorOptions c)
            : base(c) {
            // The options must implement IDSIntervalOptions. The checks below seed
            // _randomizedParts from the stored flags, so the last-part rule holds from the start.
            options = c as IDSIntervalOptions;
            if (options.IsRandomizeDay) {
                _randomizedParts |= DateTimeType.Day;
            }
            if (options.IsRandomizeTime) {
                _randomizedParts |= DateTimeType.Time;
            }
            if (options.IsRandomizeFraction) {
                _randomizedParts |= DateTimeType.Fraction;
            }
        }

        public override IValueDistributionView GetValueDistributionView() {
            return new DateTimeValueDistributionView();
        }

        public int SequentialDateValue {
            get {
                return ((TimeSpan)IncrementOptions.Increment).Days;
            }

            set {
                // The days are replaced and the current hours, minutes and seconds are kept. For
                // example, an increment of 2.03:04:05 set to 5 becomes 5.03:04:05. Milliseconds of
                // the old increment are not carried over.
                TimeSpan ts = (TimeSpan)IncrementOptions.Increment;
                IncrementOptions.Increment = new TimeSpan(value, ts.Hours, ts.Minutes, ts.Seconds);
                OnPropertyChanged("SequentialDateValue");
            }
        }

        public int MinSequentialDateValue {
            get {
                return ((TimeSpan)IncrementOptions.MinIncrement).Days;
            }
        }

        public int MaxSequentialDateValue {
            get {
                return ((TimeSpan)IncrementOptions.MaxIncrement).Days;
            }
        }

        public bool SupportSequentialDistributionMode {
            get {
                return true;
            }
        }

        public TimeSpan SequentialTimeValue {
            get {
                // The days are dropped, so an increment of 2.03:04:05 gives 03:04:05.
                return new TimeSpan(((TimeSpan)IncrementOptions.Increment).Hours, ((TimeSpan)IncrementOptions.Increment).Minutes, ((TimeSpan)IncrementOptions.Increment).Seconds);
            }

            set {
                TimeSpan ts = (TimeSpan)IncrementOptions.Increment;
                IncrementOptions.Increment = new TimeSpan(ts.Days, value.Hours, value.Minutes, value.Seconds);
                OnPropertyChanged("SequentialTimeValue");
            }
        }

        public ITimeOptions TimeOptions {
            get {
                return options;
            }
        }

        [Bindable(true)]
        public TimeSpan MinTime {
            get {
                return options.MinTime;
            }

            set {
                options.MinTime = value;
                OnPropertyChanged("MinTime");
            }
        }

        [Bindable(true)]
        public TimeSpan MaxTime {
            get {
                return options.MaxTime;
            }

            set {
                options.MaxTime = value;
                OnPropertyChanged("MaxTime");
            }
        }

        public bool SupportDateSequentialDistributionMode {
            get {
                return true;
            }
        }

        public ITimeFractionOptions TimeFractionOptions {
            get {
                return options;
            }
        }

        [Bindable(true)]
        public bool MaxTimeEnabled {
            get {
                return IsRandomizeTime || SequentialDistributionMode;
            }
        }

        [Bindable(true)]
        public bool IsRandomizeTimeSupported {
            get {
                return true;
            }
        }

        [Bindable(true)]
        public bool IsRandomizeTime {
            get {
                return options.IsRandomizeTime;
            }

            set {
                // Returning early on an unchanged value keeps a repeated set from flipping the bit
                // through the XOR below.
                if (IsRandomizeTime == value) {
                    return;
                }

                // Turning time on always succeeds and returns at once, so the fraction range is
                // not re-checked in this case.
                if (value) {
                    options.IsRandomizeTime = value;
                    _randomizedParts |= DateTimeType.Time;
                    OnPropertyChanged("IsRandomizeTime");
                    return;
                } else {
                    // Turning time off is refused when time is the only randomized part. For
                    // example, with only Time set, unchecking it leaves the flag on. Otherwise the
                    // flag is on, so its bit is set and the XOR can only clear it.
                    if (_randomizedParts != DateTimeType.Time) {
                        options.IsRandomizeTime = value;
                        _randomizedParts ^= DateTimeType.Time;
                        OnPropertyChanged("IsRandomizeTime");
                    }
                }

                // This runs even when the change above was refused. The fraction range is
                // re-checked whenever days are not randomized.
                if (!options.IsRandomizeDay) {
                    FixFractionTimeRange();
                }
            }
        }

        [Bindable(true)]
        public decimal MinFraction {
            get {
                return options.MinFraction;
            }

            set {
                options.MinFraction = value;
                OnPropertyChanged("MinFraction");
            }
        }

        [Bindable(true)]
        public decimal MaxFraction {
            get {
                return options.MaxFraction;
            }

            set {
                options.MaxFraction = value;
                OnPropertyChanged("MaxFraction");
            }
        }

        [Bindable(true)]
        public bool IsRandomizeFraction {
            get {
                return options.IsRandomizeFraction;
            }

            set {
                if (options.IsRandomizeFraction == value) {
                    return;
                }

                if (value) {
                    options.IsRandomizeFraction = value;
                    _randomizedParts |= DateTimeType.Fraction;
                    OnPropertyChanged("IsRandomizeFraction");
                } else {
                    // As for time, the fraction flag cannot be cleared while fraction is the only
                    // randomized part.
                    if (_randomizedParts != DateTimeType.Fraction) {
                        options.IsRandomizeFraction = value;
                        _randomizedParts ^= DateTimeType.Fraction;
                        OnPropertyChanged("IsRandomizeFraction");
                    }
                }
            }
        }

        [Bindable(true)]
        public bool EnabledFraction {
            get {
                return options.MaxAllowedFraction != 0;
            }
        }

        [Bindable(true)]
        public bool EnabledMaxFraction {
            get {
                return EnabledFraction && IsRandomizeFraction;
            }
        }

        [Bindable(true)]
        public int MinDayValue {
            get {
                return options.MinAllowedDay;
            }
        }

        [Bindable(true)]
        public int MaxDayValue {
            get {
                return options.MaxAllowedDay;
            }
        }

        [Bindable(true)]
        public bool IsRandomizeDay {
            get {
                // Reads false whenever the allowed day range is a single value, even if the stored
                // flag is true. The setter below compares against the stored flag instead.
                return options.IsRandomizeDay && MinDayEnabled;
            }

            set {
                if (options.IsRandomizeDay == value) {
                    return;
                }

                if (value) {
                    options.IsRandomizeDay = value;
                    _randomizedParts |= DateTimeType.Day;
                    OnPropertyChanged("IsRandomizeDay");
                } else {
                    if (_randomizedParts != DateTimeType.Day) {
                        options.IsRandomizeDay = value;
                        _randomizedParts ^= DateTimeType.Day;
                        OnPropertyChanged("IsRandomizeDay");
                    }
                }

                // Runs whether or not the flag changed. The time range is re-ordered for the
                // current day setting, and so is the fraction range when time is not randomized.
                FixTimeRange();
                if (!options.IsRandomizeTime) {
                    FixFractionTimeRange();
                }
            }
        }

        [Bindable(true)]
        public int MaxDay {
            get {
                return options.MaxDay;
            }

            set {
                options.MaxDay = value;
                OnPropertyChanged("MaxDay");
            }
        }

        [Bindable(true)]
        public int MinDay {
            get {
                return options.MinDay;
            }

            set {
                options.MinDay = value;
                OnPropertyChanged("MinDay");
            }
        }

        [Bindable(true)]
        public bool MaxDayEnabled {
            get {
                return MinDayEnabled && (options.IsRandomizeDay || SequentialDistributionMode);
            }
        }

        [Bindable(true)]
        public bool MinDayEnabled {
            get {
                // Day editing is off when the allowed minimum and maximum day are equal, for
                // example both 0.
                return !(MaxDayValue == MinDayValue);
            }
        }

        [Bindable(true)]
        public override bool SequentialDistributionMode {
            get {
                return base.SequentialDistributionMode;
            }

            set {
                base.SequentialDistributionMode = value;
                // Switching sequential mode on turns day and time randomization on through their
                // setters, which also update _randomizedParts and re-order the ranges. Switching
                // it off leaves the flags as they are.
                if (value) {
                    IsRandomizeDay = true;
                    IsRandomizeTime = true;
                }
            }
        }

        /// <summary>
        /// Acts only when the minimum day is negative and time is randomized. With days fixed,
        /// MinTime must not be below MaxTime. With days randomized, MinTime must not be above
        /// MaxTime. Otherwise the two are swapped, so MinDay -2 with days fixed and 01:00..05:00
        /// becomes 05:00..01:00.
        /// </summary>
        private void FixTimeRange() {
            if (options.MinDay < 0 && options.IsRandomizeTime) {
                if ((!options.IsRandomizeDay && options.MinTime < options.MaxTime) ||
                     (options.IsRandomizeDay && options.MinTime > options.MaxTime)) {
                    // The old minimum is saved before the swap. The swap goes through the MinTime
                    // and MaxTime properties, so each change is announced like a user edit.
                    dynamic time = options.MinTime;
                    MinTime = MaxTime;
                    MaxTime = time;
                }
            }
        }

        /// <summary>
        /// Applies the same rule to the fraction bounds, keyed on time instead of days, for a
        /// negative minimum day with randomized fraction. With time fixed, MinFraction must not be
        /// below MaxFraction, and with time randomized it must not be above it.
        /// </summary>
        private void FixFractionTimeRange() {
            if (options.MinDay < 0 && options.IsRandomizeFraction) {
                if ((!options.IsRandomizeTime && options.MinFraction < options.MaxFraction) ||
                     (options.IsRandomizeTime && options.MinFraction > options.MaxFraction)) {
                    dynamic fraction = options.MinFraction;
                    MinFraction = MaxFraction;

                    MaxFraction = fraction;
                }
            }
        }
    }
}
