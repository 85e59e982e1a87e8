using Devart.Shell.Common;
using Devart.Shell.Drawing;

namespace Devart.SytaTor.DeclarationRepository
{
	/// <summary>
	/// A typed declaration with members (a routine with parameters, a record variable).
	/// </summary>
	public class CompositeTypedDeclaration : CompositeDeclaration, ITypedDeclaration
	{
		public CompositeTypedDeclaration(string name, BitSet type, DataTypeInfo dataTypeInfo, ImageDescriptor image, DeclarationLocation location)
			: base(name, type, image, location)
		{
			DataTypeInfo = dataTypeInfo;
		}

		public DataTypeInfo DataTypeInfo { get; set; }

		public IDeclaration TypeDeclaration { get; set; }

		public bool IsResolved => TypeDeclaration != null;
	}
}
