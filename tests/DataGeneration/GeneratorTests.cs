/*
 * Unit tests of the value generators, with no database. Column makes a column of the given type in
 * table HR.T, Options assigns that column to a generator's options before the generator is built,
 * and Values calls GenerateNext the asked number of times (200 by default) with one context
 * holding the column. The tests check what the values must keep to: check digits, string length,
 * precision and scale, time zone and date range, and a Python script's results and errors.
 */
using System;
using System.Linq;
using System.Numerics;
using System.Text.RegularExpressions;
using Devart.SytaTor.DataGeneration;
using Devart.SytaTor.DataGeneration.Enums;
using Devart.SytaTor.DataGeneration.Generators;
using Devart.SytaTor.DataGeneration.Generators.Oracle;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.DataGeneration.Options;
using Devart.SytaTor.DataGeneration.Oracle.Generators;
using Devart.SytaTor.DataGeneration.Oracle.Options;
using Xunit;

namespace SytaTor.Tests.DataGeneration
{
    /// <summary>
    /// The engine's value generators through their Oracle classes, on columns made by hand.
    /// </summary>
    public class GeneratorTests
    {
        private static DgColumn Column(string name, string type, int length, int? precision = null, int? scale = null)
        {
            return new DgColumn(new DgTable("HR", "T"), name, new DgColumnType(type, length, precision, scale, null));
        }

        private static T Options<T>(T options, DgColumn column) where T : GeneratorOptions
        {
            // Assign is called before the options go to a generator's constructor.
            options.Assign(column, null);
            return options;
        }

        private static object[] Values(IDataGenerator generator, DgColumn column, int count = 200)
        {
            // The same context is passed to every call, so one call to Values gives one run of
            // values from the generator.
            var context = new DgContext(null) { Column = column };
            return Enumerable.Range(0, count).Select(i => generator.GenerateNext(context)).ToArray();
        }

        /// <summary>
        /// 'X' counts as 10, as an ISBN-10 check digit can be X; every other character is taken as
        /// a digit by its code.
        /// </summary>
        private static int[] Digits(string text) => text.Select(c => c == 'X' ? 10 : c - '0').ToArray();

        [Fact]
        public void CheckDigitGeneratorsValuesPassTheirCheck()
        {
            DgColumn column = Column("CODE", "VARCHAR2", 40);
            // One set of string options is shared by the ISBN, EAN-13 and IBAN generators.
            var options = Options(new StringGeneratorOptions(null, column), column);

            foreach (string card in Values(new OracleCreditCardGenerator(Options(new CreditCardGeneratorOptions(null, column), column)), column))
            {
                // Luhn check: from the rightmost digit, every second one is doubled and has 9
                // taken off when over 9 (7 gives 14, then 5); the total must end in 0.
                int[] digits = Enumerable.Reverse(Digits(card)).ToArray();
                Assert.Equal(0, digits.Select((d, i) => i % 2 == 0 ? d : d * 2 > 9 ? d * 2 - 9 : d * 2).Sum() % 10);
                Assert.InRange(card.Length, 14, 16);
            }
            foreach (string isbn in Values(new OracleISBNGenerator(options), column))
            {
                Assert.Matches("^[0-9]{9}[0-9X]$", isbn);
                // ISBN-10: weights 10 down to 1 over all ten characters, and the total must be
                // divisible by 11.
                Assert.Equal(0, Digits(isbn).Select((d, i) => d * (10 - i)).Sum() % 11);
            }
            foreach (string ean in Values(new OracleEAN13Generator(options), column))
            {
                Assert.Equal(13, ean.Length);
                // EAN-13 over all 13 digits with weights 1 and 3: the check digit makes the total
                // divisible by 10.
                Assert.Equal(0, Digits(ean).Select((d, i) => d * (i % 2 == 0 ? 1 : 3)).Sum() % 10);
            }
            foreach (string iban in Values(new OracleIbanGenerator(options), column))
            {
                // IBAN check: the first four characters move to the end, letters become 10 to 35
                // ('A' 10, 'Z' 35), and the long number must leave 1 mod 97; BigInteger holds it.
                string moved = iban.Substring(4) + iban.Substring(0, 4);
                string number = string.Concat(moved.Select(c => char.IsDigit(c) ? c.ToString() : (c - 'A' + 10).ToString()));
                Assert.Equal(1, (int)(BigInteger.Parse(number) % 97));
            }
        }

        [Fact]
        public void StringValuesKeepWithinTheColumnLength()
        {
            DgColumn column = Column("NAME", "VARCHAR2", 12);
            // Both generators must keep to 1 to 12 characters; the string generator must also
            // reach the full 12 at least once.
            var strings = Values(new OracleStringGenerator(Options(new OracleStringGeneratorOptions(null, column), column)), column).Cast<string>();
            var lorem = Values(new OracleLoremIpsumGenerator(Options(new OracleLoremIpsumGeneratorOptions(null, column), column)), column).Cast<string>();
            Assert.All(strings.Concat(lorem), value => Assert.InRange(value.Length, 1, 12));
            Assert.Contains(strings, value => value.Length == 12);

            var regexOptions = new OracleRegularExpressionGeneratorOptions(column, null) { Expression = @"[A-Z]{3}-\d{2,4}(x|yz)?" };
            var matches = Values(new OracleStringRegularExpressionGenerator(Options(regexOptions, column)), column).Cast<string>();
            // Anchored, so the whole value must match the expression, not just part of it.
            Assert.All(matches, value => Assert.Matches(@"^[A-Z]{3}-\d{2,4}(x|yz)?$", value));
        }

        [Fact]
        public void NumberValuesKeepWithinThePrecisionAndScale()
        {
            // NUMBER(5,2) leaves three integer digits, so 999.99 is the largest magnitude; the
            // range of plus or minus 5000 goes past it, and each value must still fit with at most
            // two decimals.
            DgColumn column = Column("PRICE", "NUMBER", 22, 5, 2);
            var options = Options(new OracleWeightedListGeneratorRangeValuesOptions(column, null), column);
            // The default values are cleared, leaving one range with weight 1.
            options.Values.Clear();
            options.Values.Add(new WeightedListItem(new WeightedListRangeItem(-5000m, 5000m), 1));
            foreach (decimal value in Values(new OracleWeightedListGeneratorRangeValues(options), column))
            {
                Assert.InRange(value, -999.99m, 999.99m);
                Assert.Equal(value, Math.Round(value, 2));
            }

            // A range beyond the column's largest number does not validate.
            DgColumn amount = Column("AMOUNT", "NUMBER", 22, 10, 2);
            var decimals = Options(new OracleDecimalGeneratorOptions(amount, null), amount);
            // NUMBER(10,2) allows eight integer digits: 99999999.99 validates, 100000000 has nine
            // and does not.
            decimals.MaxValue = 99999999.99m;
            Assert.Empty(decimals.Validate());
            decimals.MaxValue = 100000000m;
            Assert.NotEmpty(decimals.Validate());
        }

        [Fact]
        public void TimestampWithTimeZoneValuesKeepTheirZoneAndClockRange()
        {
            DgColumn column = Column("SEEN", "TIMESTAMP WITH TIME ZONE", 13, null, 6);
            var options = Options(new OracleTimestampTZGeneratorOptions(column, null), column);
            // Minimum and maximum date are the same day, and the zone is fixed at +2 with
            // randomizing off.
            options.MinDate = options.MaxDate = new DateTime(2024, 3, 1);
            options.IsRandomizeZone = false;
            options.MinTimeZone = options.MaxTimeZone = 2;
            foreach (DateTimeOffset value in Values(new OracleTimestampTZGenerator(options), column))
            {
                Assert.Equal(TimeSpan.FromHours(2), value.Offset);
                Assert.Equal(new DateTime(2024, 3, 1), value.DateTime.Date);
            }

            // A custom range's sequence starts at its minimum and goes on by the increment, and a
            // fraction past the scale does not validate when the date is randomized either.
            options.DateTimeRange = DateTimeRangeType.CustomMinMaxValue;
            options.ValueDistributionMode = ValueDistributionMode.Sequential;
            options.MaxDate = new DateTime(2024, 3, 31);
            // The assertion expects the first value at 00:00:01 on the minimum day with a +2
            // offset, and each later one after it.
            var sequence = Values(new OracleTimestampTZGenerator(options), column, 3).Cast<DateTimeOffset>().ToArray();
            Assert.Equal(new DateTimeOffset(2024, 3, 1, 0, 0, 1, TimeSpan.FromHours(2)), sequence[0]);
            Assert.True(sequence[0] < sequence[1] && sequence[1] < sequence[2], string.Join(", ", sequence));
            Assert.Empty(options.Validate());
            options.MaxFraction = 5000;
            Assert.NotEmpty(options.Validate());
        }

        [Fact]
        public void PythonScriptGivesAValueARowAndItsErrorFailsTheGenerator()
        {
            DgColumn column = Column("N", "NUMBER", 22, 10, 0);
            // "row * 2" giving 0, 2 and 4 on three calls to one generator shows row counting from
            // 0 and values coming back as decimal.
            var options = Options(new PythonGeneratorOptions(null, column) { Script = "row * 2" }, column);
            using (var generator = new OraclePythonGenerator(options))
            {
                Assert.Equal(new object[] { 0m, 2m, 4m }, Values(generator, column, 3));
            }
            options.Script = "1 / 0";
            // A new generator is built after the script changes; each one is disposed at the end
            // of its block.
            using (var generator = new OraclePythonGenerator(options))
            {
                var error = Assert.Throws<InvalidOperationException>(() => Values(generator, column, 1));
                // The Python error's name reaches the message of the InvalidOperationException.
                Assert.Contains("ZeroDivisionError", error.Message);
            }
        }
    }
}
