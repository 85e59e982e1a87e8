using Devart.Shell.Common;
using Devart.Shell.Drawing;

namespace Devart.SytaTor.DeclarationRepository
{
	/// <summary>
	/// A function: its parameters are members, DataTypeInfo its result.
	/// </summary>
	public class FunctionDeclaration : CompositeTypedDeclaration
	{
		public FunctionDeclaration(string name, BitSet type, ImageDescriptor image, DeclarationLocation location)
			: base(name, type, null, image, location)
		{
		}
	}
}
