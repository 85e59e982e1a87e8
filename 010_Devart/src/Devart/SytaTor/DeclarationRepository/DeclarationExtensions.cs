using System.Linq;

namespace Devart.SytaTor.DeclarationRepository
{
	public static class DeclarationExtensions
	{
		/// <summary>
		/// Adds the members of source (both composite) to target's, keeping their parent.
		/// </summary>
		public static void CopyMembers(IDeclaration target, IDeclaration source)
		{
			if (target is ICompositeDeclaration composite && source is ICompositeDeclaration from)
			{
				foreach (IDeclaration member in from.Members.ToList())
				{
					composite.Members.Add(member);
				}
			}
		}
	}
}
