using Devart.Shell.Common;
using Devart.SytaTor.DeclarationRepository;

namespace Devart.SytaTor.SqlComplete.Core.Features.Common.Generators
{
	/// <summary>
	/// One part of a generated name; IsQuoted keeps a name that was declared quoted as it is.
	/// </summary>
	public class NamePart
	{
		public NamePart()
		{
		}

		public NamePart(IDeclaration declaration)
		{
			Name = declaration.Name;
			Type = declaration.Type;
			IsQuoted = declaration.Properties != null && declaration.Properties.IsPropertySupported("IsQuoted") &&
				declaration.Properties.GetProperty<bool>("IsQuoted");
		}

		public string Name { get; set; }

		public BitSet Type { get; set; }

		public bool IsQuoted { get; set; }
	}
}
