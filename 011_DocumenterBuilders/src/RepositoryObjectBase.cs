/*
 * Base for readers that resolve models from a collection loaded in BeforeFetch. The lookups share
 * one cursor over that collection, so BeforeFetch must run before any lookup.
 */
namespace DocumenterBuilders
{
	using System;
	using Devart.SytaTor;
	using Devart.SytaTor.DbObjectModels.Oracle;
	using Devart.SytaTor.Repository;

	abstract class RepositoryObjectBase : OwnedObjectReaderBase
	{
		protected OwnedObjectReaderBase.ModelCursorState Collection;

		protected RepositoryObjectBase(DbObjectType objectType, string queryName) : base(objectType, queryName)
		{
		}

		public override void BeforeFetch()
		{
			base.BeforeFetch();
			// Each fetch starts the cursor at position 0 over a freshly obtained collection of the
			// owner type.
			this.Collection = new OwnedObjectReaderBase.ModelCursorState(this.Context.GetCollection(this, this.ownerType), 0);
		}

		protected override IDbObjectModel FindOwnerModel(string schemaQualifiedName)
		{
			// Position is passed by ref so the lookup can move the shared cursor for later calls.
			return ReaderExtensions.FindByName(this.Collection.Models, schemaQualifiedName, ref this.Collection.Position);
		}

		protected IDbObjectModel FindObjectModel(string name, string owner)
		{
			return ReaderExtensions.FindByOwnerAndName(this.Collection.Models, owner, name, ref this.Collection.Position);
		}

		protected static string RemoveParenthesizedText(string typeName)
		{
			string text = string.Empty;
			string[] array = typeName.Split(new char[]
			{
				'(',
				')'
			});
			// Even indexes hold the text outside parentheses, so "NUMBER(10,2)" splits into
			// "NUMBER", "10,2" and "", giving "NUMBER".
			for (int i = 0; i < array.Length; i += 2)
			{
				text += array[i];
			}
			return text;
		}
	}
}
