using System;
using Devart.Shell.Common;

namespace Devart.SytaTor.DeclarationRepository
{
	internal class DeclarationRenderer : IDeclarationRenderer
	{
		/// <summary>
		/// The kinds with an image of their own, in the order of the images.
		/// </summary>
		private static readonly BitSet[] imageTypes =
		{
			DeclarationType.Database, DeclarationType.Table, DeclarationType.View, DeclarationType.MaterializedView, DeclarationType.Column,
			DeclarationType.Package, DeclarationType.Procedure, DeclarationType.Function, DeclarationType.Parameter, DeclarationType.Synonym,
			DeclarationType.Sequence, DeclarationType.Trigger, DeclarationType.Type, DeclarationType.Variable, DeclarationType.Record, DeclarationType.Keyword
		};

		public string GetDataTypeString(ITypedDeclaration declaration)
		{
			return declaration?.DataTypeInfo == null ? string.Empty : declaration.DataTypeInfo.GetTypeString(null);
		}

		/// <summary>
		/// The image of the first kind of the list the type has; -1 for none.
		/// </summary>
		public int GetImageIndex(BitSet type)
		{
			return Array.FindIndex(imageTypes, t => (t & type) != 0);
		}
	}
}
