using System.Collections.Generic;

namespace Devart.SytaTor.Documenter
{
	/// <summary>
	/// An object of the documentation: a page of the document (the cover, a server, a database, a
	/// table, …). Properties are its values shown in a table; Members its sections (columns,
	/// indexes, script, …), each a property whose value is a list, a text or further objects.
	/// </summary>
	public interface IDocModel : IIncludable
	{
		string ObjectType { get; }

		string Id { get; }

		string Name { get; }

		string DisplayName { get; }

		int ImageId { get; }

		IDocModel Owner { get; set; }

		IEnumerable<IProperty> Properties { get; }

		IEnumerable<IProperty> Members { get; }

		void AddProperty(IProperty property);

		void AddMember(IProperty member);

		IProperty GetProperty(string name);

		IProperty GetMember(string name);

		T GetPropertyValue<T>(string name);

		T GetMemberValue<T>(string name);

		bool HasMember(string name);

		/// <summary>
		/// The server the object stands on: itself or the owner of type Server above it.
		/// </summary>
		IDocModel GetServer();
	}
}
