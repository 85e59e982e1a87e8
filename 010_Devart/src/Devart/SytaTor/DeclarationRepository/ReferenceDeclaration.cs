using Devart.Shell.Common;
using Devart.Shell.Drawing;

namespace Devart.SytaTor.DeclarationRepository
{
	/// <summary>
	/// A declaration that stands for another one, named by ReferenceText (a synonym's
	/// "OWNER.NAME").
	/// </summary>
	public class ReferenceDeclaration : Declaration, IDeclarationReference
	{
		private IDeclaration referencedDeclaration;

		public ReferenceDeclaration(string name, BitSet type, string referenceText, BitSet referencedType, ImageDescriptor image, DeclarationLocation location)
			: base(name, type, image, location)
		{
			ReferenceText = referenceText;
			ReferencedType = referencedType;
		}

		/// <summary>
		/// The target; setting it resolves the reference.
		/// </summary>
		public IDeclaration ReferencedDeclaration
		{
			get
			{
				return referencedDeclaration;
			}
			set
			{
				referencedDeclaration = value;
				State = value == null ? ReferenceState.Unresolved : ReferenceState.Resolved;
			}
		}

		public BitSet ReferencedType { get; }

		public string ReferenceText { get; }

		public ReferenceState State { get; set; }
	}
}
