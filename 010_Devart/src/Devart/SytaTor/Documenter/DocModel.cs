using System.Collections.Generic;
using System.Linq;

namespace Devart.SytaTor.Documenter
{
	/// <summary>
	/// An object of the documentation, built from a database object (or a template of the
	/// properties its kind has). Name shows as its title, DisplayName if set.
	/// </summary>
	public class DocModel : IDocModel
	{
		private readonly List<IProperty> properties = new List<IProperty>();
		private readonly List<IProperty> members = new List<IProperty>();
		private string displayName;

		private readonly Property nameProperty = new Property("Name", null, false);
		private readonly Property ownerProperty = new Property("Owner", null, false);

		/// <summary>
		/// The model starts with its Name and Owner as properties (not shown unless made visible, as
		/// a list's entries show the name).
		/// </summary>
		public DocModel(string objectType)
		{
			ObjectType = objectType;
			properties.Add(nameProperty);
			properties.Add(ownerProperty);
		}

		public string ObjectType { get; }

		public string Id { get; set; }

		public string Name
		{
			get { return nameProperty.Value as string; }
			set { nameProperty.Value = value; }
		}

		public string DisplayName
		{
			get { return displayName ?? Name; }
			set { displayName = value; }
		}

		protected bool HasDisplayName => displayName != null;

		public int ImageId { get; set; }

		public IDocModel Owner
		{
			get { return ownerProperty.Value as IDocModel; }
			set { ownerProperty.Value = value; }
		}

		public bool Included { get; set; }

		public IEnumerable<IProperty> Properties => properties;

		public IEnumerable<IProperty> Members => members;

		public void AddProperty(IProperty property)
		{
			properties.Add(property);
		}

		public void InsertProperty(int index, IProperty property)
		{
			properties.Insert(index, property);
		}

		public void AddMember(IProperty member)
		{
			members.Add(member);
		}

		public IProperty GetProperty(string name) => properties.FirstOrDefault(p => p.Name == name);

		public IProperty GetMember(string name) => members.FirstOrDefault(p => p.Name == name);

		public T GetPropertyValue<T>(string name) => GetProperty(name)?.Value is T value ? value : default(T);

		public T GetMemberValue<T>(string name) => GetMember(name)?.Value is T value ? value : default(T);

		public bool HasMember(string name) => GetMember(name) != null;

		public IDocModel GetServer()
		{
			IDocModel model = this;
			while (model != null && model.ObjectType != "Server")
				model = model.Owner;
			return model;
		}

		/// <summary>
		/// Gives the target this model's identity, owner, values and sections.
		/// </summary>
		public void CopyTo(DocModel target)
		{
			target.Id = Id;
			target.Owner = Owner;
			target.Name = Name;
			target.displayName = displayName;
			target.ImageId = ImageId;
			target.properties.Clear();
			target.properties.AddRange(properties.Select(p => p == nameProperty ? target.nameProperty : p == ownerProperty ? target.ownerProperty : p));
			target.members.Clear();
			target.members.AddRange(members);
			foreach (IProperty member in members)
			{
				if (member.Value is DocModel section && section.Owner == this)
					section.Owner = target;
				if (member.Value is IEnumerable<IDocModel> items)
				{
					foreach (IDocModel item in items.Where(i => i.Owner == this))
						item.Owner = target;
				}
			}
		}

		public override string ToString() => DisplayName;
	}
}
