using System.Collections;
using System.Collections.Generic;

namespace Devart.SytaTor.Documenter
{
	/// <summary>
	/// A section of objects with pages of their own (the databases of a server, the tables of a
	/// database, …): the objects, and the caption they are listed under.
	/// </summary>
	public interface IDocModelCollection : IDocModel
	{
		IEnumerable<IDocModel> Objects { get; }
	}

	public class DocModelCollection : DocModel, IDocModelCollection, IEnumerable<IDocModel>
	{
		private readonly List<IDocModel> items = new List<IDocModel>();

		public DocModelCollection()
			: base("Collection")
		{
		}

		public int Count => items.Count;

		public int ObjectsCount => items.Count;

		public IEnumerable<IDocModel> Objects => items;

		public PresentationType PresentationType { get; private set; } = PresentationType.Collection;

		public void Add(IDocModel item)
		{
			items.Add(item);
		}

		/// <summary>
		/// Adds the objects, listed under the caption (the
		/// collection's display name, unless it has one) and shown
		/// as the presentation says; included says whether the section is in the document.
		/// </summary>
		public void AddObjects(IEnumerable<IDocModel> objects, string caption, PresentationType presentationType, bool included)
		{
			items.AddRange(objects);
			if (!HasDisplayName)
				DisplayName = caption;
			PresentationType = presentationType;
			Included = included;
		}

		public IEnumerator<IDocModel> GetEnumerator() => items.GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}
}
