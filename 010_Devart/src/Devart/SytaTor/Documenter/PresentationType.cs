namespace Devart.SytaTor.Documenter
{
	/// <summary>
	/// How a document shows a property: a value (String, General, Property, Label, …), a text
	/// (Text, Html), a script (SqlScript, TextScript), a list of values or of objects (List,
	/// StringList, Table, LinkList, …), a set of name and value rows (GenericPropertySet), or a
	/// collection of objects that have pages of their own (Collection).
	/// </summary>
	public enum PresentationType
	{
		UnSupported,
		String,
		GenericPropertySet,
		List,
		Text,
		StringList,
		Collection,
		Table,
		SqlScript,
		General,
		Property,
		Label,
		MemberListBoxDescription,
		Html,
		HtmlList,
		LinkList,
		IdReferenceList,
		DependsOn,
		DependsOnList,
		Dependencies,
		Element,
		TextScript
	}
}
