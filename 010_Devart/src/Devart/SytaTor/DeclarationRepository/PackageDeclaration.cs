using Devart.Shell.Drawing;

namespace Devart.SytaTor.DeclarationRepository
{
	/// <summary>
	/// A package specification; HasBody when the schema has its body too.
	/// </summary>
	public class PackageDeclaration : CompositeDeclaration
	{
		public PackageDeclaration(string name, ImageDescriptor image, DeclarationLocation location)
			: base(name, DeclarationType.Package, image, location)
		{
		}

		public bool HasBody { get; set; }
	}
}
