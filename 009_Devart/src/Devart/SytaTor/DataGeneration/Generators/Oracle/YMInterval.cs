/*
 * Holds a signed year-month interval and gives it value semantics. It supports text parsing and
 * formatting, equality and hashing on both fields, ordering by year then month, and addition and
 * subtraction that carry months into years. Every comparison operator and CompareTo compare Year
 * first and look at Month only on a tie.
 */
namespace Devart.SytaTor.DataGeneration.Generators.Oracle
{
    using System;
    using System.Globalization;

    [Serializable]
    public class YMInterval : IComparable
    {
        /// <summary>
        /// A sign is written only for non-negative years, because a negative Year prints its own
        /// minus: (2, 3) gives "+2-3" and (-2, 3) gives "-2-3".
        /// </summary>
        static String formatPositive = "+{0}-{1}";
        static String formatNegative = "{0}-{1}";
        public YMInterval(): this(0, 0)
        {
        }

        public YMInterval(int year, int month)
        {
            this.Year = year;
            this.Month = month;
        }

        public int Year { get; set; }
        public int Month { get; set; }

        public override String ToString()
        {
            return String.Format((Year < 0)? formatNegative : formatPositive, Year, Month);
        }

        public override int GetHashCode()
        {
            // Year is shifted left by 8 bits and Month is added, so (1, 5) hashes to 256 + 5 =
            // 261.
            return (Year << 8) + Month;
        }

        public override bool Equals(object obj)
        {
            var value2 = obj as YMInterval;
            if (value2 != null)
            {
                return this == value2;
            }

            // For null or any object that is not a YMInterval, this falls through to
            // object.Equals, which compares references and so returns false.
            return base.Equals(obj);
        }

        public static bool TryParse(string input, out YMInterval value)
        {
            value = null;
            // Splitting on '-' gives two parts for "2-3" and three for "-2-3". In the three-part
            // case the first part is empty and is skipped.
            var splitter = input.Trim().Split('-');
            int i = 0;

            if (splitter.Length == 3) // -year-month
            {
                i++;
            }
            else if (splitter.Length != 2) // year-month
                return false;

            try
            {
                var year = Int32.Parse(splitter[i++], NumberStyles.Any, CultureInfo.InvariantCulture);
                var month = Int32.Parse(splitter[i], NumberStyles.Any, CultureInfo.InvariantCulture);
                // After two parts are read, i is 2 only when the leading empty part was skipped,
                // so the year is negated: "-2-3" becomes (-2, 3).
                value = i == 2 ? new YMInterval(-year, month) : new YMInterval(year, month);
                return true;
            }
            catch (FormatException)
            {
            }
            catch (ArgumentException)
            {
            }
            catch (OverflowException)
            {
            }

            return false;
        }

        public static YMInterval operator +(YMInterval value1, YMInterval value2)
        {
            var totalMonths = value1.Month + value2.Month;
            var totalYears = value1.Year + value2.Year;
            // Months carry upward only. For example, 1-8 plus 0-7 sums to 1 year 15 months, which
            // becomes 2-3.
            while (totalMonths >= 12)
            {
                totalMonths -= 12;
                totalYears += 1;
            }

            return new YMInterval(totalYears, totalMonths);
        }

        public static YMInterval operator -(YMInterval value1, YMInterval value2)
        {
            var totalMonths = value1.Month - value2.Month;
            var totalYears = value1.Year - value2.Year;
            // Borrows one year for each 12 months short. For example, 2-3 minus 0-5 gives -2
            // months, which becomes 1-10.
            while (totalMonths < 0)
            {
                totalMonths += 12;
                totalYears -= 1;
            }

            return new YMInterval(totalYears, totalMonths);
        }

        public static bool operator <=(YMInterval value1, YMInterval value2)
        {
            return value1.Year < value2.Year || value1.Year == value2.Year && value1.Month <= value2.Month;
        }

        public static bool operator >=(YMInterval value1, YMInterval value2)
        {
            return value1.Year > value2.Year || value1.Year == value2.Year && value1.Month >= value2.Month;
        }

        public static bool operator <(YMInterval value1, YMInterval value2)
        {
            return value1.Year < value2.Year || value1.Year == value2.Year && value1.Month < value2.Month;
        }

        public static bool operator ==(YMInterval value1, YMInterval value2)
        {
            if (value1 is null && value2 is null)
                return true;

            if (value1 is null || value2 is null)
                return false;

            return value1.Year == value2.Year && value1.Month == value2.Month;
        }

        public static bool operator !=(YMInterval value1, YMInterval value2)
        {
            if (value1 is null && value2 is null)
                return false;

            if (value1 is null || value2 is null)
                return true;

            return value1.Year != value2.Year || value1.Month != value2.Month;
        }

        public static bool operator >(YMInterval value1, YMInterval value2)
        {
            return value1.Year > value2.Year || value1.Year == value2.Year && value1.Month > value2.Month;
        }

        public int CompareTo(object other)
        {
            var otherDsInterval = (YMInterval)other;

            // An argument that is not a YMInterval fails the cast with InvalidCastException. Equal
            // values give 0, greater ones give 1, and smaller ones give -1.
            return
                this == otherDsInterval ?
                0 :
                this > otherDsInterval ?
                1 :
                -1;
        }
    }
}
