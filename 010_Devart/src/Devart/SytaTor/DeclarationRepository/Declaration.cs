/*
 * A named SQL completion entry with its kind, image and location; only Parent and the contents of
 * the Properties bag change after construction, and ToString gives the name.
 */
using Devart.Shell.Common;
using Devart.Shell.Drawing;

namespace Devart.SytaTor.DeclarationRepository
{
	public class Declaration : IDeclaration
	{
		public Declaration(string name, BitSet type, ImageDescriptor image, DeclarationLocation location)
		{
			Name = name;
			Type = type;
			Image = image;
			Location = location;
		}

		public string Name { get; }

		public BitSet Type { get; }

		public ImageDescriptor Image { get; }

		public IDeclaration Parent { get; set; }

		public PropertyBag Properties { get; } = new PropertyBag();

		public DeclarationLocation Location { get; }

		public override string ToString()
		{
			return Name;
		}
	}
}
