namespace Devart.SytaTor.DbObjectModels
{
	/// <summary>
	/// A data type with its dimensions; a dimension the type has not (or was not given) is null.
	/// </summary>
	public interface IDataTypeModel : IDbObjectModel
	{
		int? Length { get; }

		int? Precision { get; }

		int? Scale { get; }
	}
}
