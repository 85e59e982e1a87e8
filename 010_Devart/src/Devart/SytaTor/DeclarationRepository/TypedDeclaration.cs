/*
 * A declaration with a data type and, once set, the declaration of that type; IsResolved is true
 * exactly while TypeDeclaration is non-null.
 */
using Devart.Shell.Common;
using Devart.Shell.Drawing;

namespace Devart.SytaTor.DeclarationRepository
{
	public class TypedDeclaration : Declaration, ITypedDeclaration
	{
		public TypedDeclaration(string name, BitSet type, DataTypeInfo dataTypeInfo, ImageDescriptor image, DeclarationLocation location)
			: base(name, type, image, location)
		{
			DataTypeInfo = dataTypeInfo;
		}

		public DataTypeInfo DataTypeInfo { get; set; }

		public IDeclaration TypeDeclaration { get; set; }

		public bool IsResolved => TypeDeclaration != null;
	}
}
