/*
 * A declaration that also owns members: its Members collection makes this declaration the parent
 * of each added member that has none.
 */
using Devart.Shell.Common;
using Devart.Shell.Drawing;

namespace Devart.SytaTor.DeclarationRepository
{
	public class CompositeDeclaration : Declaration, ICompositeDeclaration
	{
		public CompositeDeclaration(string name, BitSet type, ImageDescriptor image, DeclarationLocation location)
			: base(name, type, image, location)
		{
			Members = new DeclarationCollection(this);
		}

		public IDeclarationCollection Members { get; }

		public CompletionTextOptions Options { get; set; }

		public void LoadMembers(BitSet types, IIncompletesStorage loader)
		{
			// With a null loader nothing is loaded and Members stays as it is.
			if (loader != null)
			{
				loader.LoadMembers(this, types);
			}
		}
	}
}
