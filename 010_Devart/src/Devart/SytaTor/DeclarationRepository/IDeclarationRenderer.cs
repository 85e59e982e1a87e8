using Devart.Shell.Common;

namespace Devart.SytaTor.DeclarationRepository
{
	/// <summary>
	/// How declarations are shown: a typed one's data type as text, a kind's image.
	/// </summary>
	public interface IDeclarationRenderer
	{
		string GetDataTypeString(ITypedDeclaration declaration);

		int GetImageIndex(BitSet type);
	}
}
