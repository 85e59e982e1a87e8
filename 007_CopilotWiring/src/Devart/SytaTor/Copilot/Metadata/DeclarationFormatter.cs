using System;
using System.Collections.Generic;
using System.Linq;
using Devart.Shell.Common;
using Devart.SytaTor.DeclarationRepository;

namespace Devart.SytaTor.Copilot.Metadata
{
	/// <summary>
	/// A declaration a line: a column or a variable with its type, a parameter with its direction
	/// and type, a synonym with its target, any other by its name.
	/// </summary>
	public abstract class DeclarationFormatter : IDeclarationFormatter
	{
		public virtual string Format(BitSet type, IEnumerable<IDeclaration> declarations)
		{
			return string.Join(Environment.NewLine, declarations.Select(FormatDeclaration));
		}

		private static string FormatDeclaration(IDeclaration declaration)
		{
			if (declaration is ParameterDeclaration parameter)
			{
				return parameter.Name + " " + parameter.Direction + " " + parameter.DataTypeInfo.GetTypeString(null);
			}
			if (declaration is ITypedDeclaration typed)
			{
				return typed.Name + " " + typed.DataTypeInfo.GetTypeString(null);
			}
			if (declaration is IDeclarationReference reference)
			{
				return reference.Name + " FOR " + reference.ReferenceText;
			}
			return declaration.Name;
		}
	}
}
