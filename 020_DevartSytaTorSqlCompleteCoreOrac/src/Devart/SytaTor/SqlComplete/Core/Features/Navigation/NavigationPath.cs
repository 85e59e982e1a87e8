namespace Devart.SytaTor.SqlComplete.Core.Features.Navigation
{
	/// <summary>
	/// Where a definition is: a schema object (its owner, name and dictionary type, e.g.
	/// "PackageBody") and, for a member, the member's name.
	/// </summary>
	public class NavigationPath
	{
		public NavigationPath(string owner, string name, string objectType, string memberName)
		{
			Owner = owner;
			Name = name;
			ObjectType = objectType;
			MemberName = memberName;
		}

		public string Owner { get; }

		public string Name { get; }

		public string ObjectType { get; }

		public string MemberName { get; }
	}
}
