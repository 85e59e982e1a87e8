using Devart.Shell.Common;

namespace Devart.SytaTor.DeclarationRepository
{
	/// <summary>
	/// A declaration that stands for another (a synonym, an alias): ReferenceText names the target
	/// as written ("HR.EMP"), ReferencedType is its kind when known.
	/// </summary>
	public interface IDeclarationReference : IDeclaration
	{
		IDeclaration ReferencedDeclaration { get; set; }

		BitSet ReferencedType { get; }

		string ReferenceText { get; }

		ReferenceState State { get; set; }
	}
}
