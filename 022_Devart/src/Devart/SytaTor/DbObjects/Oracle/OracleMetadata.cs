using Devart.SytaTor.Utils;

namespace Devart.SytaTor.DbObjects.Oracle
{
	/// <summary>
	/// The DDL the server gives of a schema object (DBMS_METADATA.GET_DDL).
	/// </summary>
	public static class OracleMetadata
	{
		/// <summary>
		/// The object's DDL; its type as the object nodes name it ("PackageBody", "ObjectType", …).
		/// </summary>
		public static string GetDdl(IDataConnectionSupport connectionSupport, string objectType, string owner, string name)
		{
			string type = objectType == "ObjectType" ? "TYPE" : objectType == "TypeBody" ? "TYPE_BODY"
				: System.Text.RegularExpressions.Regex.Replace(objectType, "(?<=[a-z])(?=[A-Z])", "_").ToUpperInvariant();
			return QueryHelper.ExecuteScalar(connectionSupport, "SELECT DBMS_METADATA.GET_DDL(:type, :name, :owner) FROM DUAL", null,
				("type", type), ("name", name), ("owner", owner)) as string;
		}
	}
}
