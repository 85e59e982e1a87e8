/*
 * Reads procedure and function arguments for the single object type given to the constructor. Each
 * row becomes a ParameterModel with its name, direction and data type, which is handed to
 * AttachToOwner with the owning object's name.
 */
using System;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using Devart.SytaTor;
using Devart.SytaTor.DbObjectModels;

namespace DocumenterBuilders
{
  internal class ParameterReader : OracleObjectReaderBase
	{
    public ParameterReader(DbObjectType objectType)
			: base("Parameters", new DbObjectType[] {objectType})
		{
		}

    public override string GetQuery(string commandText)
		{
			return BuildQuery("Parameters", commandText);
		}

		public override void Read(IDataReader reader)
		{
			var model = new ParameterModel(GetModelContext());
			// A database null in argument_name becomes a null name instead of causing a GetString
			// call.
			model.Name = reader.IsDBNull(reader.GetOrdinal("argument_name")) ? null : reader.GetString(reader.GetOrdinal("argument_name"));
			model.Direction = ParseDirection(reader.GetString(reader.GetOrdinal("in_out")));
      model.DataType = ReadDataTypeReference(reader, "data_type");

			// A null or empty argument name marks the return value, overriding the direction
			// parsed from in_out.
			if (String.IsNullOrEmpty(model.Name))
			{
				model.Direction = System.Data.ParameterDirection.ReturnValue;
			}

		  AttachToOwner(model, reader.GetString(reader.GetOrdinal("object_name")));
		}

	  /// <summary>
	  /// Matching ignores case, so IN/OUT gives InputOutput; any other text throws
	  /// ArgumentException and ends the current Read.
	  /// </summary>
	  private ParameterDirection ParseDirection(string p)
		{
			switch (p.ToLowerInvariant())
				{
					case "in":
						return ParameterDirection.Input;
					case "out":
						return ParameterDirection.Output;
					case "in/out":
						return ParameterDirection.InputOutput;
          default:
            throw new ArgumentException("ParameterDirection");
				}
		}
	}
}
