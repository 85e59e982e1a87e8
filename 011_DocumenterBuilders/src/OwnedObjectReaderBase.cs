/*
 * Base class for readers whose models belong to another object. Subclasses supply FindOwnerModel,
 * and AttachToOwner uses it to link a model to its owner and add it to the repository under the
 * owner type given at construction.
 */
using System;
using Devart.SytaTor;
using Devart.SytaTor.DbObjectModels;
using Devart.SytaTor.Repository;

namespace DocumenterBuilders
{
  internal abstract class OwnedObjectReaderBase : OracleReaderBase
	{
		protected readonly DbObjectType ownerType;

		protected abstract IDbObjectModel FindOwnerModel(string schemaQualifiedName);

    protected OwnedObjectReaderBase(DbObjectType objectType, string queryName)
      : base(queryName)
		{
			ownerType = objectType;
		}

		/// <summary>
		/// If no owner has that name, the model is neither linked nor added. Otherwise it takes the
		/// owner's root UID, uses the owner's UID as its parent UID, and gets a parent reference of
		/// the owner's type.
		/// </summary>
		protected void AttachToOwner(IDbObjectModel model, string tableName)
		{
			IDbObjectModel table = this.FindOwnerModel(tableName);
			if (table != null)
			{
				model.RootUID = table.RootUID;
				model.ParentUID = table.UID;

				model.Parent = CreateDbObjectReference(tableName, table.Type, DbObjectReferenceType.None);

				AddModelToRepository(model, ownerType);
			}
		}
    /// <summary>
    /// Pairs a model collection with a position, which starts at zero unless an offset is given.
    /// </summary>
    protected struct ModelCursorState
    {
      public IDescribeModelCollection Models;
      public int Position;

      public ModelCursorState(IDescribeModelCollection collection, int offset = 0)
      {
        this.Models = collection;
        this.Position = offset;
      }
    }
  }
}
