namespace Devart.SytaTor.DeclarationRepository
{
	/// <summary>
	/// A declaration of a data type (a column, a variable, a parameter, a function's result). It is
	/// resolved when the declaration of its type (a table for %ROWTYPE, a user type) is known.
	/// </summary>
	public interface ITypedDeclaration : IDeclaration
	{
		DataTypeInfo DataTypeInfo { get; }

		bool IsResolved { get; }

		IDeclaration TypeDeclaration { get; set; }
	}
}
