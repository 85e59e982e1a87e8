using System;
using System.Collections.Generic;
using System.Data;
using Devart.SytaTor.Data;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.DataGeneration.Options;
using Devart.SytaTor.Utils;

namespace Devart.SytaTor.DataGeneration.Generators
{
	/// <summary>
	/// Gives the values of the first column of the query's rows, drawn at random; the query runs on
	/// the generation's connection at the first value, in a population's transaction while one
	/// runs. No rows give nulls.
	/// </summary>
	[DgInfo(Name = "GeneratorNameQueryValues", Description = "GeneratorDescriptionQueryValues", ResourceSource = typeof(GeneratorsSR))]
	[DgOptionsType(typeof(QueryValuesGeneratorOptions))]
	public class QueryValuesGenerator : DataGenerator<object>
	{
		private List<object> values;

		public QueryValuesGenerator(QueryValuesGeneratorOptions options)
			: base(options)
		{
		}

		protected override object GenerateNextRandom(IDgContext context)
		{
			if (values == null)
			{
				var read = new List<object>();
				void Read(IDataReader reader)
				{
					while (reader.Read())
					{
						read.Add(reader.GetValue(0));
					}
				}
				DgSettings settings = context.Settings;
				if (settings.Connection == null)
				{
					QueryHelper.ExecuteReader(settings.ConnectionSupport, GetQuery(), Read, settings.DatabaseName);
				}
				else
				{
					using (IDbCommandExtension command = settings.ConnectionSupport.CreateCommand(GetQuery()))
					{
						command.Connection = settings.Connection;
						command.Transaction = settings.Transaction;
						using (IDataReader reader = command.ExecuteReader())
						{
							Read(reader);
						}
					}
				}
				values = read;
			}
			return values.Count == 0 ? DBNull.Value : values[Random.Next(0, values.Count)];
		}

		protected virtual string GetQuery()
		{
			return ((QueryValuesGeneratorOptions)options).Query;
		}
	}
}
