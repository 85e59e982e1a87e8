namespace Devart.SytaTor.Security
{
	/// <summary>
	/// A granted role or system privilege (DbObject null), or an object privilege on DbObject. It is
	/// granted while it is in its principal's collection; AdminOption is WITH ADMIN OPTION (WITH
	/// GRANT OPTION for an object privilege).
	/// </summary>
	public class Privilege : PrivilegeBase
	{
		public Privilege(string name, string group, bool adminOption)
			: this(name, group, null, adminOption)
		{
		}

		public Privilege(string name, string group, IDbObject dbObject, bool adminOption)
			: base(name)
		{
			Group = group;
			DbObject = dbObject;
			AdminOption = adminOption;
		}

		public string Group { get; }

		public IDbObject DbObject { get; }

		public bool AdminOption { get; set; }

		/// <summary>
		/// For a granted role: whether it is one of the user's default roles.
		/// </summary>
		public virtual bool IsDefault { get; set; } = true;

		/// <summary>
		/// Same name, and for an object privilege the same object (by its full name).
		/// </summary>
		public bool Matches(string name, IDbObject dbObject)
		{
			if (Name != name)
			{
				return false;
			}
			if (dbObject == null || DbObject == null)
			{
				return dbObject == null && DbObject == null;
			}
			return DbObject.FullName == dbObject.FullName;
		}

		public virtual Privilege Clone()
		{
			return (Privilege)MemberwiseClone();
		}
	}
}
