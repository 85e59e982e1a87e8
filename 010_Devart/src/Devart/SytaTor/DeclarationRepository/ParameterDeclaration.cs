/*
 * A typed declaration always of kind Parameter, carrying a System.Data ParameterDirection that is
 * set once in the constructor and read-only afterwards.
 */
using System.Data;
using Devart.Shell.Drawing;

namespace Devart.SytaTor.DeclarationRepository
{
	public class ParameterDeclaration : TypedDeclaration
	{
		public ParameterDeclaration(string name, DataTypeInfo dataTypeInfo, ParameterDirection direction, ImageDescriptor image, DeclarationLocation location)
			: base(name, DeclarationType.Parameter, dataTypeInfo, image, location)
		{
			Direction = direction;
		}

		public ParameterDirection Direction { get; }
	}
}
