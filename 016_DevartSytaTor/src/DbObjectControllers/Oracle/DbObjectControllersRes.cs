namespace Devart.SytaTor.DbObjectControllers.Oracle
{
	/// <summary>
	/// Texts of reading an object's DDL object.
	/// </summary>
	internal static class DbObjectControllersRes
	{
		public static string ObjectNotFound => "{0} {1} was not found";
		public static string ObjectNotDescribed => "The DDL of {0} {1} cannot be read";
	}
}
