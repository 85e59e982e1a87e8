using System.Collections.Generic;
using System.Drawing;
using Devart.SytaTor.DeclarationRepository;

namespace Devart.SytaTor.SqlComplete.Core.Features.SmartTag
{
	/// <summary>
	/// A smart tag at a place: its type and the declarations it works on.
	/// </summary>
	public class SmartTagInfo
	{
		public SmartTagInfo(int tagType, IList<IDeclaration> declarationList, Point position)
		{
			TagType = tagType;
			DeclarationList = declarationList;
			Position = position;
		}

		public int TagType { get; }

		public IList<IDeclaration> DeclarationList { get; }

		public Point Position { get; }
	}
}
