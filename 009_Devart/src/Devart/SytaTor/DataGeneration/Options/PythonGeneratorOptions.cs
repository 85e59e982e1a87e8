using System;
using Devart.Shell;
using Devart.SytaTor.DataGeneration.Interfaces;

namespace Devart.SytaTor.DataGeneration.Options
{
	/// <summary>
	/// The options of values a Python script gives: an expression evaluated for each row, or
	/// statements that set value. The modules random, datetime, string and math are imported, row is
	/// the row's number from 0.
	/// </summary>
	[Serializable]
	public class PythonGeneratorOptions : GeneratorOptions, INullableOptions, IUniqueableOptions
	{
		public PythonGeneratorOptions()
		{
		}

		public PythonGeneratorOptions(IIocContainer container, DgColumn column)
			: base(container, column)
		{
		}

		public string Script { get; set; }

		public bool AllowNulls { get; set; }

		public int NullProportion { get; set; } = 10;

		public bool Unique { get; set; }

		public bool IsAlwaysUnique { get; set; }

		public override void Assign(DgColumn column, DgSettings settings)
		{
			base.Assign(column, settings);
			if (column == null)
			{
				return;
			}
			AllowNulls = column.Nullable;
			if (string.IsNullOrEmpty(Script))
			{
				Script = GetDefaultScript(column.DataType);
			}
		}

		/// <summary>
		/// Numbers from 1 to 1000, dates from 2000 on, or ten letters, by the kind of the type.
		/// </summary>
		protected virtual string GetDefaultScript(DgColumnType columnType)
		{
			IDgColumnTypeHelper helper = Container?.Resolve<IDgColumnTypeHelper>();
			if (helper != null && helper.IsNumeric(columnType))
			{
				return "random.randint(1, 1000)";
			}
			if (helper != null && (helper.IsDateTime(columnType) || helper.IsDateTimeOffset(columnType)))
			{
				return "datetime.datetime(2000, 1, 1) + datetime.timedelta(seconds=random.randint(0, 10 ** 9))";
			}
			return "''.join(random.choice(string.ascii_letters) for i in range(10))";
		}
	}
}
