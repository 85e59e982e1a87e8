/*
 * Provides the base for fetchers whose rows become child models hung under a root model that was
 * already fetched and is found by name. Subclasses supply the lookup through FindRootModel.
 * AddChildModel then copies the root's identity into the child and registers it under the object
 * type given at construction. A child whose root cannot be found is dropped without error.
 */
using System;
using Devart.SytaTor;
using Devart.SytaTor.DbObjectModels;
using Devart.SytaTor.DbObjectModels.Oracle;
using Devart.SytaTor.Repository;
using Devart.Shell;

namespace Devart.SytaTor.DataGeneration.Oracle
{
	/// <summary> MetadataFetcher </summary>
	internal abstract class ChildObjectFetcher : OracleMetadataFetcher
	{
		protected readonly DbObjectType objectType;

		/// <summary> MetadataFetcher </summary>
		protected ChildObjectFetcher(DbObjectType type, string name) : base(name)
		{
			this.objectType = type;
		}

		/// <summary> MetadataFetcher </summary>
		protected abstract Devart.SytaTor.IDbObjectModel FindRootModel(string rootName);

		/// <summary> MetadataFetcher </summary>
		protected void AddChildModel(Devart.SytaTor.IDbObjectModel model, string rootName)
		{
			var rootModel = FindRootModel(rootName);
			if (rootModel != null)
			{
				// The child inherits the root's RootUID, while ParentUID points at the root
				// itself.
				model.RootUID = rootModel.RootUID;
				model.ParentUID = rootModel.UID;
				model.Parent = CreateModelReference(rootName, rootModel.Type, DbObjectReferenceType.Cache);
				AddFetchedModel(model, this.objectType);
			}
		}

		protected struct ModelCursor
		{
			public ModelCursor(IDescribeModelCollection models, int start = 0)
			{
				this.Models = models;
				this.Position = start;
			}

			public IDescribeModelCollection Models;
			public int Position;
		}
	}
}
