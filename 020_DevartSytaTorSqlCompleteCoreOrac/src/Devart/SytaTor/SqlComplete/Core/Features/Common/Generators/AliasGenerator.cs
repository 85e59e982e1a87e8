using System.Collections.Generic;
using Devart.SytaTor.DeclarationRepository;

namespace Devart.SytaTor.SqlComplete.Core.Features.Common.Generators
{
	/// <summary>
	/// Tells whether a column can be qualified by an alias its statement gives its table.
	/// </summary>
	public class AliasGenerator
	{
		/// <summary>
		/// True when one of the statement's declarations ("LocalDeclarations") is an alias of the
		/// column's table.
		/// </summary>
		public bool CanGenerateAlias(IDeclaration declaration, GenerationSettings settings)
		{
			return GetAlias(declaration, settings) != null;
		}

		public IDeclaration GetAlias(IDeclaration declaration, GenerationSettings settings)
		{
			if (declaration == null || declaration.Parent == null || settings == null)
			{
				return null;
			}
			IList<IDeclaration> locals = settings.GetValue<IList<IDeclaration>>("LocalDeclarations");
			if (locals == null)
			{
				return null;
			}
			foreach (IDeclaration local in locals)
			{
				IDeclarationReference reference = local as IDeclarationReference;
				if (reference != null && local.Type == DeclarationType.Alias && ReferenceEquals(reference.ReferencedDeclaration, declaration.Parent))
				{
					return local;
				}
			}
			return null;
		}
	}
}
