/*
 * Identifies a documentation item by object type and Id, built from raw values, a database object
 * or a doc model. Equality and hashing use only the type and the Id, so it can serve as a
 * dictionary or set key as long as those two stay unchanged.
 */
using System;
using Devart.ComponentModel;

namespace Devart.SytaTor.Documenter
{
	[System.Diagnostics.DebuggerDisplay("{ObjectType}: {Id}")]
	public class DocModelIdentifier
	{
		private string objectType;
		private readonly string id;
		private readonly string name;

		public DocModelIdentifier(string id, string type, string name)
		{
			this.id = id;
			ObjectType = type;
			this.name = name;
		}

		public DocModelIdentifier(IDbObject dbObject)
		{
			ObjectType = dbObject.ObjectType;
			id = dbObject.ModelInfo.UID;
			name = dbObject.Name;
		}

		public DocModelIdentifier(IDocModel docModel)
		{
			ObjectType = docModel.ObjectType;
			id = docModel.Id;
			name = docModel.Name;
		}

		public string ObjectType
		{
			get { return objectType; }
			private set { objectType = value; }
		}
		public string Id { get { return id; } }

		public string Name { get { return name; } }

		/// <summary>
		/// ObjectType feeds GetHashCode, so changing it on an identifier already stored as a key
		/// stops that entry from being found.
		/// </summary>
		public void ChangeType(String type)
		{
			ObjectType = type;
		}

		public override bool Equals(object obj)
		{
			DocModelIdentifier info = obj as DocModelIdentifier;
			return info != null && string.Equals(ObjectType, info.ObjectType) && string.Equals(Id, info.Id);
		}

		public override int GetHashCode()
		{
			return HashCodeBuilder.BuildHashCode(ObjectType, Id);
		}

		public override string ToString()
		{
			// Shows the name, or the Id when the name is null.
			return Name ?? Id;
		}
	}
}
