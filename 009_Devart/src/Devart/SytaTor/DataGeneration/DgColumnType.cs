using Devart.SytaTor.DbObjects;

namespace Devart.SytaTor.DataGeneration
{
	/// <summary>
	/// A column's data type as the generators see it: the type's name ("NUMBER", "VARCHAR2"), its
	/// length, precision and scale, and the provider's own type.
	/// </summary>
	public class DgColumnType
	{
		public DgColumnType(string name, int length, int? precision, int? scale, IDbDataType nativeType)
		{
			Name = name;
			Length = length;
			Precision = precision;
			Scale = scale;
			NativeType = nativeType;
		}

		public string Name { get; }

		public int Length { get; }

		public int? Precision { get; }

		public int? Scale { get; }

		public IDbDataType NativeType { get; }

		public override string ToString()
		{
			return Name;
		}
	}
}
