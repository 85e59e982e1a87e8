/*
 * Reads Oracle sequences into models placed under the database root model. Besides status, dates,
 * flags and cache size, Read clamps very large minimum and maximum values to two fixed constants.
 * The database model is taken in BeforeFetch, which has to run before any Read.
 */
using System;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using Devart.SytaTor;
using Devart.SytaTor.DbObjectModels;
using Devart.SytaTor.DbObjectModels.Oracle;

namespace DocumenterBuilders
{
  internal class SequenceReader : OracleReaderBase
	{
		private const decimal MinDescendingValue = -100000000000000000000000000m;

		private const decimal MaxAscendingValue = 1000000000000000000000000000m;

		private IDbObjectModel databaseModel;

		public SequenceReader()
			: base("Sequences")
		{

		}

    public override void BeforeFetch()
    {
      base.BeforeFetch();
      databaseModel = Context.GetRootModel(DbObjectType.Database);
    }

    public override string GetQuery(string commandText)
		{
			return BuildQuery("Sequence", commandText);
		}

		public override void Read(IDataReader reader)
		{
			var name = new ObjectModelName(Context.NameConverter, null);

			name.Parts.Add("Name", reader.GetString(reader.GetOrdinal("sequence_name")));
			name.RootUID = name.ParentUID = databaseModel.UID;

		  var model = new OracleSequenceModel(name, GetModelContext());
			model.Status = reader.GetString(reader.GetOrdinal("status"));
			model.CreateDate = reader.GetDateTime(reader.GetOrdinal("created"));
			model.ModifyDate = reader.GetDateTime(reader.GetOrdinal("last_ddl_time"));

			model.SequenceBaseInfo.IncrementBy = reader.GetDecimal(reader.GetOrdinal("increment_by"));
			model.SequenceBaseInfo.MinValue = reader.GetDecimal(reader.GetOrdinal("min_value"));
			// Only descending sequences with a negative minimum are checked, which also keeps the
			// division below from dividing by zero. Decimal Math.Round rounds halves to even, so
			// the ratio rounds to 1 only strictly between 0.5 and 1.5. For example, a minimum of
			// MinDescendingValue / 1.2 gives a ratio of 1.2 and is replaced, while
			// MinDescendingValue / 2 gives 2 and is kept.
			if (model.SequenceBaseInfo.IncrementBy < 0 && model.SequenceBaseInfo.MinValue < 0)
			{
				if (Math.Round(MinDescendingValue/model.SequenceBaseInfo.MinValue) == 1 ||
					(model.SequenceBaseInfo.MinValue < MinDescendingValue))
				{
					model.SequenceBaseInfo.MinValue = MinDescendingValue;
				}
			}

			model.SequenceBaseInfo.MaxValue = reader.GetDecimal(reader.GetOrdinal("max_value"));
			// The same rule applies to ascending sequences: a positive maximum whose ratio to
			// MaxAscendingValue rounds to 1, or that lies above it, becomes MaxAscendingValue.
			if (model.SequenceBaseInfo.IncrementBy > 0 && model.SequenceBaseInfo.MaxValue > 0)
			{
				if (Math.Round(MaxAscendingValue/Math.Abs(model.SequenceBaseInfo.MaxValue)) == 1 ||
					(model.SequenceBaseInfo.MaxValue > MaxAscendingValue))
				{
					model.SequenceBaseInfo.MaxValue = MaxAscendingValue;
				}
			}

			model.SequenceBaseInfo.IsCycle = reader.GetChar(reader.GetOrdinal("cycle_flag")) == 'Y';
			model.SequenceBaseInfo.IsOrder = reader.GetChar(reader.GetOrdinal("order_flag")) == 'Y';
			model.SequenceBaseInfo.CacheSize = reader.GetDecimal(reader.GetOrdinal("cache_size"));
			// last_number is stored as the initial value.
			model.SequenceBaseInfo.Initial = reader.GetDecimal(reader.GetOrdinal("last_number"));
			// session_flag and keep_value are read only when the server reports support for them.
			if (Context.ServerInfo.IsPropertySupported("SupportsSequenceKeepAndSession"))
			{
				model.IsSession = reader.GetChar(reader.GetOrdinal("session_flag")) == 'Y';
				model.IsKeepValues = reader.GetChar(reader.GetOrdinal("keep_value")) == 'Y';
			}

			// The parent reference is named after the database and also points at the database
			// model object itself.
			model.Parent = CreateDbObjectReference(databaseModel.Name, DbObjectType.Database, DbObjectReferenceType.None);
			model.Parent.Object = databaseModel;

			AddModelToRepository(model, null);
		}
	}
}
