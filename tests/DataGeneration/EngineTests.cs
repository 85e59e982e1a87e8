/*
 * Drives the Oracle provider's data-generation container end to end. The registrator picks a
 * generator for a hand-built column, its options are created and set, and the generator is pulled
 * value by value. One test runs DgDocumentConverter over a Version 5.0 XML document and reads the
 * result with DocSerializeModel.Load. Another saves options holding interval, offset and
 * YMInterval values through FromDocument and Save, then loads them back. Load always receives the
 * distinct options types of every registered generator, so it can map each xsi:type to a class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Devart.Shell;
using Devart.SytaTor;
using Devart.SytaTor.DataGeneration;
using Devart.SytaTor.DataGeneration.Generators.Oracle;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.DataGeneration.Oracle.Generators;
using Devart.SytaTor.DataGeneration.Oracle.Options;
using Devart.SytaTor.DataGeneration.Options;
using Devart.SytaTor.DbObjects.Oracle;
using Xunit;

namespace SytaTor.Tests.DataGeneration
{
    /// <summary>
    /// The engine through the Oracle container: the generator the registrator chooses for a column,
    /// in the unique mode; an old .dgen document converted and read; the options' interval and
    /// time-zone values written to a .dgen and read back.
    /// </summary>
    public class EngineTests : IsolatedSettings
    {
        /// <summary>
        /// The Oracle provider's container, fetched once per test instance; every registrator,
        /// converter and options factory below is resolved from it.
        /// </summary>
        private readonly IIocContainer oracle;

        public EngineTests()
        {
            // ServiceManager is initialized with the program assembly before GetContainer, which
            // looks the Oracle container up by provider id.
            ServiceManager.Initialize(IdeType.Standalone, typeof(Program).Assembly);
            oracle = ServiceManager.GetContainer(Constants.OracleProviderId);
        }

        private static DgColumn Column(string name, string type, int? precision, int? scale)
        {
            // Both the engine's DgColumnType and the OracleColumnType get the same type name,
            // length 22, precision and scale, so the registrator's choice and the options' ranges
            // see one column shape. Null precision and scale, as for DATE, are passed through
            // unchanged.
            return new DgColumn(new DgTable("HR", "T"), name, new DgColumnType(type, 22, precision, scale, new OracleColumnType(type, null, 22, precision, scale, 0, null)));
        }

        /// <summary>
        /// Asks the registrator which generator fits the column, switches its options to unique
        /// mode and draws exactly count values. It then asserts that one more draw throws
        /// InvalidOperationException, so passing the true size of the value space proves the
        /// generator neither repeats nor stops early. The cast throws InvalidCastException if the
        /// chosen options are not IUniqueableOptions.
        /// </summary>
        private List<object> Unique(DgColumn column, int count)
        {
            GeneratorInfo info = oracle.Resolve<DgRegistrator>().GetGeneratorInfo(column);
            var options = (IUniqueableOptions)info.CreateOptions(oracle, column, null);
            options.Unique = true;
            IDataGenerator generator = info.CreateGenerator((IGeneratorOptions)options);
            var context = new DgContext(null) { Column = column };
            List<object> values = Enumerable.Range(0, count).Select(i => generator.GenerateNext(context)).ToList();
            Assert.Throws<InvalidOperationException>(() => generator.GenerateNext(context));
            return values;
        }

        [Fact]
        public void UniqueModeYieldsNoRepeatsUntilTheRangeIsSpent()
        {
            // NUMBER(2) holds the 199 whole numbers from -99 to 99; NUMBER(2,1) the 199 tenths from -9.9 to 9.9.
            List<object> numbers = Unique(Column("ID", "NUMBER", 2, 0), 199);
            Assert.Equal(199, numbers.Distinct().Count());
            // Each value must be whole and within ±99: 37 passes, 37.5 fails the truncate test and
            // 100 fails the bound. With 199 distinct such values, every integer from -99 to 99
            // appears exactly once.
            Assert.All(numbers, n => Assert.True((decimal)n == Math.Truncate((decimal)n) && Math.Abs((decimal)n) <= 99));

            List<object> tenths = Unique(Column("RATE", "NUMBER", 2, 1), 199);
            // Casting to decimal before Distinct compares numeric values, and decimal equality
            // ignores trailing zeros, so 1.0 and 1.00 count once.
            Assert.Equal(199, tenths.Select(n => (decimal)n).Distinct().Count());
            // Multiplying by 10 and truncating checks for one decimal place: 4.3 gives 43 and
            // passes, while 4.35 gives 43.5 and fails.
            Assert.All(tenths, n => Assert.True(Math.Abs((decimal)n) <= 9.9m && (decimal)n * 10 == Math.Truncate((decimal)n * 10)));

            // Sequential dates a day apart over a week: each day once, then no more.
            DgColumn date = Column("ADDED", "DATE", null, null);
            GeneratorInfo info = oracle.Resolve<DgRegistrator>().GetGeneratorInfo(date);
            var options = (OracleDateGeneratorOptions)info.CreateOptions(oracle, date, null);
            options.Unique = true;
            // Sequential mode makes the order testable: the expected list below is ascending, so a
            // random draw of the same seven days would fail the equality.
            options.ValueDistributionMode = Devart.SytaTor.DataGeneration.Enums.ValueDistributionMode.Sequential;
            // Both bounds are inclusive here: the first through the seventh day give exactly seven
            // values before the eighth call throws.
            options.MinDate = new DateTime(2024, 1, 1);
            options.MaxDate = new DateTime(2024, 1, 7);
            IDataGenerator generator = info.CreateGenerator(options);
            var context = new DgContext(null) { Column = date };
            List<object> days = Enumerable.Range(0, 7).Select(i => generator.GenerateNext(context)).ToList();
            // Each expected value is the day plus options.MinTime, which the test never sets, so
            // the assertion holds whatever time of day that property carries.
            Assert.Equal(Enumerable.Range(0, 7).Select(i => new DateTime(2024, 1, 1).AddDays(i) + options.MinTime), days.Cast<DateTime>());
            Assert.Throws<InvalidOperationException>(() => generator.GenerateNext(context));
        }

        [Fact]
        public void AnOldDgenConvertsAndReads()
        {
            // A Version 5.0 document: its generator options use the names
            // FilesFolderGeneratorOptions and DatabaseTableValuesGeneratorOptions, and its
            // synchronization options hold DropKeys but no DropCheckConstraints element.
            XDocument document = XDocument.Parse(@"<DataGenerationDocument xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" Version=""5.0"">
  <Connection><Name>hr</Name></Connection>
  <Schemas><string>HR</string></Schemas>
  <SynchronizationOptions xsi:type=""OracleDataSynchronizationOptions""><DropKeys>true</DropKeys></SynchronizationOptions>
  <Tables>
    <Table Schema=""HR"" Name=""DOCS"" Checked=""true"" RowsToGenerate=""10"">
      <Column Name=""BODY"" Checked=""true"" Generator=""00000000-0000-0000-0000-000000000001""><GeneratorOptions xsi:type=""FilesFolderGeneratorOptions"" /></Column>
      <Column Name=""REF"" Checked=""false"" Generator=""00000000-0000-0000-0000-000000000002""><GeneratorOptions xsi:type=""DatabaseTableValuesGeneratorOptions"" /></Column>
    </Table>
  </Tables>
</DataGenerationDocument>");
            var converter = oracle.Resolve<DgDocumentConverter>();

            // Convert rewrites the XDocument in place, so the same object is checked afterwards
            // and NeedConvert must then report false.
            Assert.True(converter.NeedConvert(document));
            converter.Convert(document);
            Assert.False(converter.NeedConvert(document));
            XNamespace xsi = "http://www.w3.org/2001/XMLSchema-instance";
            Assert.Equal(DocSerializeModel.DgenVersion, document.Root.Attribute("Version").Value);
            // Both options names gain the Oracle prefix, in document order, which lets Load map
            // them to the Oracle options classes.
            Assert.Equal(new[] { "OracleFilesFolderGeneratorOptions", "OracleDatabaseTableValuesGeneratorOptions" },
                document.Descendants("GeneratorOptions").Select(o => o.Attribute(xsi + "type").Value));
            // The converter adds an IsTable element with the value true to the table-values
            // options, which had none.
            Assert.Equal("true", document.Descendants("GeneratorOptions").Last().Element("IsTable").Value);
            // DropCheckConstraints is added with the value true even though the source document
            // lacked it.
            Assert.Equal("true", document.Root.Element("SynchronizationOptions").Element("DropCheckConstraints").Value);

            // Distinct removes options types shared by several generators, and generators without
            // an options type are dropped.
            DocSerializeModel model = DocSerializeModel.Load(document,
                oracle.Resolve<DgRegistrator>().Generators.Select(g => g.OptionsType).Where(t => t != null).Distinct().ToArray());
            var options = (OracleDataSynchronizationOptions)model.SynchronizationOptions;
            Assert.True(options.DropKeys && options.DropCheckConstraints);
            // The single Table element becomes one DgTable; REF keeps Checked=false and its
            // Generator GUID through conversion and load.
            DgTable table = model.ToTables().Single();
            Assert.Equal(new[] { "BODY", "REF" }, table.Columns.Select(c => c.Name));
            Assert.IsType<OracleFilesFolderGeneratorOptions>(table.Columns[0].Options);
            Assert.False(table.Columns[1].Checked);
            Assert.Equal(new Guid("00000000-0000-0000-0000-000000000002"), table.Columns[1].GeneratorGuid);
        }

        [Fact]
        public void ADgenKeepsTheIntervalAndTimeZoneValuesOfOptions()
        {
            // All four columns go on one table, so a single save and load covers every value kind.
            var table = new DgTable("HR", "T");
            // An instant at a -3 hour offset; later assertions check that the offset survives, not
            // only the instant.
            var at = new DateTimeOffset(2024, 5, 6, 7, 8, 9, TimeSpan.FromHours(-3));
            // The Options helper selects the generator by its class rather than by the
            // registrator's choice, so each column gets exactly the options class under test.
            var span = (DSIntervalGeneratorOptions)Options(table, Column("SPAN", "INTERVAL DAY TO SECOND", 2, 6), typeof(OracleDSIntervalGenerator));
            span.MinValue = new TimeSpan(1, 2, 3, 4, 500);
            span.Increment = TimeSpan.FromMinutes(90);
            var constant = (ConstantGeneratorOptions)Options(table, Column("AT", "TIMESTAMP WITH TIME ZONE", null, 6), typeof(OracleConstantGenerator));
            constant.UserDefinedConstant = at;
            var zones = (WeightedListGeneratorOptions)Options(table, Column("ZONE", "TIMESTAMP WITH TIME ZONE", null, 6), typeof(OracleWeightedListGeneratorSingleValues));
            // The second item is the same instant at +5:30. DateTimeOffset equality compares
            // instants only, so the Values comparison below would pass even if the offset were
            // lost; the separate Offset assertion catches that.
            zones.Values = new List<WeightedListItem> { new WeightedListItem(at, 2), new WeightedListItem(at.ToOffset(TimeSpan.FromHours(5.5)), 1) };
            var terms = (WeightedListGeneratorOptions)Options(table, Column("TERM", "INTERVAL YEAR TO MONTH", 2, null), typeof(OracleWeightedListGeneratorSingleValues));
            // Two YMInterval values, one with a negative first part, to show signs survive the
            // round trip.
            terms.Values = new List<WeightedListItem> { new WeightedListItem(new YMInterval(1, 6), 1), new WeightedListItem(new YMInterval(-2, 3), 1) };
            var text = new System.IO.StringWriter();

            // FromDocument builds the serialize model from an empty connection model, the schema
            // list and the tables; Save writes XML text that is parsed back below.
            DocSerializeModel.FromDocument(new DataConnectionModel(), new[] { "HR" }, null, new[] { table }).Save(text);

            // Increment must still hold a TimeSpan after Save, so writing the document does not
            // replace the live value with another type.
            Assert.IsType<TimeSpan>(span.Increment);
            DocSerializeModel model = DocSerializeModel.Load(XDocument.Parse(text.ToString()),
                oracle.Resolve<DgRegistrator>().Generators.Select(g => g.OptionsType).Where(t => t != null).Distinct().ToArray());
            // Columns come back in insertion order, so SPAN, AT, ZONE and TERM are at indexes 0 to
            // 3.
            List<DgColumn> columns = model.ToTables().Single().Columns;
            var readSpan = (DSIntervalGeneratorOptions)columns[0].Options;
            // MaxValue was never set, so its default value must survive as well; Increment is
            // compared against 90 minutes as a TimeSpan.
            Assert.Equal(new object[] { span.MinValue, span.MaxValue, TimeSpan.FromMinutes(90) }, new[] { readSpan.MinValue, readSpan.MaxValue, readSpan.Increment });
            Assert.Equal(at, ((ConstantGeneratorOptions)columns[1].Options).UserDefinedConstant);
            Assert.Equal(zones.Values.Select(v => v.Value), ((WeightedListGeneratorOptions)columns[2].Options).Values.Select(v => v.Value));
            Assert.Equal(((DateTimeOffset)zones.Values[1].Value).Offset, ((DateTimeOffset)((WeightedListGeneratorOptions)columns[2].Options).Values[1].Value).Offset);
            Assert.Equal(terms.Values.Select(v => v.Value), ((WeightedListGeneratorOptions)columns[3].Options).Values.Select(v => v.Value));
        }

        /// <summary>
        /// Finds the one registered generator whose Type is the given class; Single throws if there
        /// are none or several. It sets the column's GeneratorGuid and fresh options from that
        /// generator, then appends the column so the saved document lists it.
        /// </summary>
        private IGeneratorOptions Options(DgTable table, DgColumn column, Type generator)
        {
            GeneratorInfo info = oracle.Resolve<DgRegistrator>().Generators.Single(g => g.Type == generator);
            column.GeneratorGuid = info.Guid;
            column.Options = info.CreateOptions(oracle, column, null);
            table.Columns.Add(column);
            return column.Options;
        }
    }
}
