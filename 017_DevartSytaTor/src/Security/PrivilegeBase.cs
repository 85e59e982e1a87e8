namespace Devart.SytaTor.Security
{
	/// <summary>
	/// Something granted to a user or role, by its name (a role, a system or an object privilege).
	/// </summary>
	public abstract class PrivilegeBase
	{
		protected PrivilegeBase(string name)
		{
			Name = name;
		}

		public string Name { get; }
	}
}
