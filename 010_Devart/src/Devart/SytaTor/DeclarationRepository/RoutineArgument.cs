using System.Data;

namespace Devart.SytaTor.DeclarationRepository
{
	/// <summary>
	/// A row of ALL_ARGUMENTS: a parameter (position 1 on) or a function's result (position 0).
	/// </summary>
	internal class RoutineArgument
	{
		public RoutineArgument(string name, int position, DataTypeInfo dataType, string inOut)
		{
			Name = name;
			Position = position;
			DataType = dataType;
			Direction = inOut == "OUT" ? ParameterDirection.Output : inOut == "IN/OUT" ? ParameterDirection.InputOutput : ParameterDirection.Input;
		}

		public string Name { get; }

		public int Position { get; }

		public DataTypeInfo DataType { get; }

		public ParameterDirection Direction { get; }
	}
}
