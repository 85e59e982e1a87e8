/*
 * Describes Oracle materialized views for the documenter in two passes. The first Build overload
 * produces a layout model with every property and member slot declared but left without a value.
 * The second Build overload fills a new model with one view's values under the same keys. It hands
 * columns, indexes, triggers, permissions and the SQL script to helper builders. BuildDependencies
 * runs after the models exist and only adds permission links. The text cache passed to the
 * constructor is shared by every per-object build, for producing the SQL script.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Devart.SytaTor;
using Devart.SytaTor.DbObjectModels.Oracle;
using Devart.SytaTor.DbObjects.Oracle;
using Devart.SytaTor.Documenter;
using Devart.SytaTor.Documenter.ModelBuilder;
using Devart.SytaTor.Oracle;
using DbObjectType = Devart.SytaTor.DbObjectType;

namespace DocumenterBuilders
{
	/// <summary>
	/// Serves as both the empty-layout builder and the per-object builder for the
	/// "MaterializedView" model type, so both overloads must declare the same property and member
	/// keys.
	/// </summary>
	internal class MaterializedViewModelBuilder : IModelBuilder, IEmptyModelBuilder
	{
		/// <summary>
		/// Set once by the constructor and read only when the SQL script member is added in the
		/// per-object Build.
		/// </summary>
		private ITextCache _textCache;

		public MaterializedViewModelBuilder(ITextCache textCache)
		{
			this._textCache = textCache;
		}

		/// <summary>
		/// Returns a template in which each entry has a null value, owned by the given parent
		/// model; the per-object Build later fills the same keys in the same order.
		/// </summary>
		public IDocModel Build(IDocModel parentModel)
		{
			DocModel modelLayout = new DocModel("MaterializedView");
			modelLayout.Owner = parentModel;
			// These Oracle-specific attributes are plain properties with the UnSupported
			// presentation type, unlike the members added further down, which carry their own
			// presentation types.
			modelLayout.AddProperty(new IncludableProperty("IndexOrganized", null, PresentationType.UnSupported, OracleDocumenterSR.PropertyNameIndexOrganized));
			modelLayout.AddProperty(new IncludableProperty("BuildMode", null, PresentationType.UnSupported, OracleDocumenterSR.PropertyNameBuildMode));
			modelLayout.AddProperty(new IncludableProperty("ObjectBased", null, PresentationType.UnSupported, OracleDocumenterSR.PropertyNameObjectBased));
			modelLayout.AddProperty(new IncludableProperty("ObjectName", null, PresentationType.UnSupported, OracleDocumenterSR.PropertyNameObjectName));
			modelLayout.AddProperty(new IncludableProperty("ObjectOwner", null, PresentationType.UnSupported, OracleDocumenterSR.PropertyNameObjectOwner));
			modelLayout.AddProperty(new IncludableProperty("ObjectIdentifierIsPrimaryKey", null, PresentationType.UnSupported, OracleDocumenterSR.PropertyNameObjectIdentifierIsPrimaryKey));
			modelLayout.AddProperty(new IncludableProperty("Temporary", null, PresentationType.UnSupported, OracleDocumenterSR.PropertyNameTemporary));
			modelLayout.AddProperty(new IncludableProperty("TemporarySession", null, PresentationType.UnSupported, OracleDocumenterSR.PropertyNameTemporarySession));
			modelLayout.AddProperty(new IncludableProperty("ClusterName", null, PresentationType.UnSupported, OracleDocumenterSR.PropertyNameClusterName));
			modelLayout.AddProperty(new IncludableProperty("Compression", null, PresentationType.UnSupported, OracleDocumenterSR.PropertyNameCompression));

			modelLayout.AddProperty(new IncludableProperty("Error", null, PresentationType.UnSupported, OracleDocumenterSR.PropertyNameError));
			modelLayout.AddProperty(new IncludableProperty("FastRefreshable", null, PresentationType.UnSupported, OracleDocumenterSR.PropertyNameFastRefreshable));
			modelLayout.AddProperty(new IncludableProperty("ReadOnly", null, PresentationType.UnSupported, OracleDocumenterSR.PropertyNameReadOnly));
			modelLayout.AddProperty(new IncludableProperty("KeyCompression", null, PresentationType.UnSupported, OracleDocumenterSR.PropertyNameKeyCompression));
			modelLayout.AddProperty(new IncludableProperty("LastRefreshDate", null, PresentationType.UnSupported, OracleDocumenterSR.PropertyNameLastRefreshDate));
			modelLayout.AddProperty(new IncludableProperty("LastRefreshType", null, PresentationType.UnSupported, OracleDocumenterSR.PropertyNameLastRefreshType));
			modelLayout.AddProperty(new IncludableProperty("LocalRollbackSegment", null, PresentationType.UnSupported, OracleDocumenterSR.PropertyNameLocalRollbackSegment));
			modelLayout.AddProperty(new IncludableProperty("MasterRollbackSegment", null, PresentationType.UnSupported, OracleDocumenterSR.PropertyNameMasterRollbackSegment));
			modelLayout.AddProperty(new IncludableProperty("Next", null, PresentationType.UnSupported, OracleDocumenterSR.PropertyNameNext));
			modelLayout.AddProperty(new IncludableProperty("Partitioned", null, PresentationType.UnSupported, OracleDocumenterSR.PropertyNamePartitioned));
			modelLayout.AddProperty(new IncludableProperty("Rebuilt", null, PresentationType.UnSupported, OracleDocumenterSR.PropertyNameRebuilt));
			modelLayout.AddProperty(new IncludableProperty("RefreshMethod", null, PresentationType.UnSupported, OracleDocumenterSR.PropertyNameRefreshMethod));
			modelLayout.AddProperty(new IncludableProperty("RefreshMode", null, PresentationType.UnSupported, OracleDocumenterSR.PropertyNameRefreshMode));
			modelLayout.AddProperty(new IncludableProperty("RefreshType", null, PresentationType.UnSupported, OracleDocumenterSR.PropertyNameRefreshType));
			modelLayout.AddProperty(new IncludableProperty("RewriteCapability", null, PresentationType.UnSupported, OracleDocumenterSR.PropertyNameRewriteCapability));
			modelLayout.AddProperty(new IncludableProperty("RewriteEnabled", null, PresentationType.UnSupported, OracleDocumenterSR.PropertyNameRewriteEnabled));
			modelLayout.AddProperty(new IncludableProperty("StateSince", null, PresentationType.UnSupported, OracleDocumenterSR.PropertyNameStateSince));
			modelLayout.AddProperty(new IncludableProperty("RowMovement", null, PresentationType.UnSupported, OracleDocumenterSR.PropertyNameRowMovement));
			modelLayout.AddProperty(new IncludableProperty("Staleness", null, PresentationType.UnSupported, OracleDocumenterSR.PropertyNameStaleness));
			modelLayout.AddProperty(new IncludableProperty("Status", null, PresentationType.UnSupported, OracleDocumenterSR.PropertyNameStatus));
			modelLayout.AddProperty(new IncludableProperty("Updatable", null, PresentationType.UnSupported, OracleDocumenterSR.PropertyNameUpdatable));
			modelLayout.AddProperty(new IncludableProperty("UpdateLog", null, PresentationType.UnSupported, OracleDocumenterSR.PropertyNameUpdateLog));
			modelLayout.AddProperty(new IncludableProperty("UseIndex", null, PresentationType.UnSupported, OracleDocumenterSR.PropertyNameUseIndex));
			// The last three properties take their captions from the shared documenter resources
			// rather than the Oracle ones, because owner, created and modified dates are common to
			// all object kinds.
			modelLayout.AddProperty(new IncludableProperty("OwnerName", null, PresentationType.UnSupported, DocumenterSR.PropertyNameOwner));
			modelLayout.AddProperty(new IncludableProperty("Created", null, PresentationType.UnSupported, DocumenterSR.PropertyNameCreated));
			modelLayout.AddProperty(new IncludableProperty("LastModified", null, PresentationType.UnSupported, DocumenterSR.PropertyNameLastModified));

			// Members, unlike properties, are the sections of the page; all but Description pass
			// an extra true flag, which the per-object Build repeats for its own members.
			modelLayout.AddMember(new IncludableProperty("Description", null, PresentationType.Text, DocumenterSR.PropertyNameDescription));
			modelLayout.AddMember(new IncludableProperty("Columns", null, PresentationType.List, true, DocumenterSR.PropertyNameColumns));
			modelLayout.AddMember(new IncludableProperty("Indexes", null, PresentationType.List, true, DocumenterSR.PropertyNameIndexes));
			modelLayout.AddMember(new IncludableProperty("Triggers", null, PresentationType.List, true, OracleDocumenterSR.PropertyNameTriggers));
			modelLayout.AddMember(new IncludableProperty("Permissions", null, PresentationType.List, true, DocumenterSR.PropertyNamePermissions));
			modelLayout.AddMember(new IncludableProperty("SqlScript", null, PresentationType.SqlScript, true, DocumenterSR.PropertyNameSqlScript));
			modelLayout.AddMember(new IncludableProperty("DependsOn", null, PresentationType.DependsOnList, true, DocumenterSR.PropertyNameDependsOn));
			modelLayout.AddMember(new IncludableProperty("UsedBy", null, PresentationType.DependsOnList, true, DocumenterSR.PropertyNameUsedBy));
			return modelLayout;
		}

		/// <summary>
		/// Builds the filled model for one materialized view; layout must be the model from the
		/// other overload, since it becomes the owner and also the OwnerName value.
		/// </summary>
		public IDocModel Build(IDbObjectModel model, IDocModel layout, BuilderContext context)
		{
			// A direct cast, so any model that is not an OracleMaterializedViewModel throws
			// InvalidCastException here rather than producing an empty page.
			OracleMaterializedViewModel materializedViewModel = (OracleMaterializedViewModel)model;
			DocModel docModel = new DocModel("MaterializedView");
			// The object's UID becomes the model Id, so each materialized view gets a distinct
			// document identity.
			docModel.Id = materializedViewModel.UID;
			docModel.Name = materializedViewModel.Name;
			docModel.ImageId = 1020;
			// The instance is owned by the layout model, not by the parentModel given to the
			// template overload.
			docModel.Owner = layout;

			// A missing description is replaced by a "not available" value rather than passed on
			// as null.
			docModel.AddMember(new IncludableProperty("Description", materializedViewModel.Description.GetValueOrNotAvailable(), PresentationType.Text, DocumenterSR.PropertyNameDescription));

			// Only some values are wrapped with GetValueOrNotSupported, as here and for
			// Compression, ReadOnly and Rebuilt; the rest are passed as read, so an absent value
			// stays whatever the view model returns.
			docModel.AddProperty(new IncludableProperty("IndexOrganized", materializedViewModel.IsIndexOrganized.GetValueOrNotSupported(), PresentationType.UnSupported, OracleDocumenterSR.PropertyNameIndexOrganized));
			docModel.AddProperty(new IncludableProperty("BuildMode", materializedViewModel.BuildMode, PresentationType.UnSupported, OracleDocumenterSR.PropertyNameBuildMode));
			docModel.AddProperty(new IncludableProperty("ObjectBased", materializedViewModel.IsObjectBased, PresentationType.UnSupported, OracleDocumenterSR.PropertyNameObjectBased));
			docModel.AddProperty(new IncludableProperty("ObjectName", materializedViewModel.ObjectName, PresentationType.UnSupported, OracleDocumenterSR.PropertyNameObjectName));
			docModel.AddProperty(new IncludableProperty("ObjectOwner", materializedViewModel.ObjectOwnerName, PresentationType.UnSupported, OracleDocumenterSR.PropertyNameObjectOwner));
			docModel.AddProperty(new IncludableProperty("ObjectIdentifierIsPrimaryKey", materializedViewModel.ObjectIdentifierIsPrimaryKey, PresentationType.UnSupported, OracleDocumenterSR.PropertyNameObjectIdentifierIsPrimaryKey));
			docModel.AddProperty(new IncludableProperty("Temporary", materializedViewModel.IsTemporary, PresentationType.UnSupported, OracleDocumenterSR.PropertyNameTemporary));
			docModel.AddProperty(new IncludableProperty("TemporarySession", materializedViewModel.IsTemporarySession, PresentationType.UnSupported, OracleDocumenterSR.PropertyNameTemporarySession));
			// The null-conditional yields a null ClusterName when the view has no cluster, instead
			// of throwing.
			docModel.AddProperty(new IncludableProperty("ClusterName", materializedViewModel.Cluster?.Name, PresentationType.UnSupported, OracleDocumenterSR.PropertyNameClusterName));
			docModel.AddProperty(new IncludableProperty("Compression", materializedViewModel.IsCompression.GetValueOrNotSupported(), PresentationType.UnSupported, OracleDocumenterSR.PropertyNameCompression));

			docModel.AddProperty(new IncludableProperty("Error", materializedViewModel.Error, PresentationType.UnSupported, OracleDocumenterSR.PropertyNameError));
			docModel.AddProperty(new IncludableProperty("FastRefreshable", materializedViewModel.FastRefreshable, PresentationType.UnSupported, OracleDocumenterSR.PropertyNameFastRefreshable));
			docModel.AddProperty(new IncludableProperty("ReadOnly", materializedViewModel.IsReadOnly.GetValueOrNotSupported(), PresentationType.UnSupported, OracleDocumenterSR.PropertyNameReadOnly));
			docModel.AddProperty(new IncludableProperty("KeyCompression", materializedViewModel.KeyCompression, PresentationType.UnSupported, OracleDocumenterSR.PropertyNameKeyCompression));
			docModel.AddProperty(new IncludableProperty("LastRefreshDate", materializedViewModel.LastRefreshDate, PresentationType.UnSupported, OracleDocumenterSR.PropertyNameLastRefreshDate));
			docModel.AddProperty(new IncludableProperty("LastRefreshType", materializedViewModel.LastRefreshType, PresentationType.UnSupported, OracleDocumenterSR.PropertyNameLastRefreshType));
			docModel.AddProperty(new IncludableProperty("LocalRollbackSegment", materializedViewModel.LocalRollbackSegment, PresentationType.UnSupported, OracleDocumenterSR.PropertyNameLocalRollbackSegment));
			docModel.AddProperty(new IncludableProperty("MasterRollbackSegment", materializedViewModel.MasterRollbackSegment, PresentationType.UnSupported, OracleDocumenterSR.PropertyNameMasterRollbackSegment));
			docModel.AddProperty(new IncludableProperty("Next", materializedViewModel.Next, PresentationType.UnSupported, OracleDocumenterSR.PropertyNameNext));
			docModel.AddProperty(new IncludableProperty("Partitioned", materializedViewModel.IsPartitioned, PresentationType.UnSupported, OracleDocumenterSR.PropertyNamePartitioned));
			docModel.AddProperty(new IncludableProperty("Rebuilt", materializedViewModel.IsRebuilt.GetValueOrNotSupported(), PresentationType.UnSupported, OracleDocumenterSR.PropertyNameRebuilt));
			docModel.AddProperty(new IncludableProperty("RefreshMethod", materializedViewModel.RefreshMethod, PresentationType.UnSupported, OracleDocumenterSR.PropertyNameRefreshMethod));
			docModel.AddProperty(new IncludableProperty("RefreshMode", materializedViewModel.RefreshMode, PresentationType.UnSupported, OracleDocumenterSR.PropertyNameRefreshMode));
			docModel.AddProperty(new IncludableProperty("RefreshType", materializedViewModel.RefreshType, PresentationType.UnSupported, OracleDocumenterSR.PropertyNameRefreshType));
			docModel.AddProperty(new IncludableProperty("RewriteCapability", materializedViewModel.RewriteCapability, PresentationType.UnSupported, OracleDocumenterSR.PropertyNameRewriteCapability));
			docModel.AddProperty(new IncludableProperty("RewriteEnabled", materializedViewModel.RewriteEnabled, PresentationType.UnSupported, OracleDocumenterSR.PropertyNameRewriteEnabled));
			// The key stays "StateSince" to line up with the layout entry of that name, while the
			// value is read from StaleSince.
			docModel.AddProperty(new IncludableProperty("StateSince", materializedViewModel.StaleSince, PresentationType.UnSupported, OracleDocumenterSR.PropertyNameStateSince));
			docModel.AddProperty(new IncludableProperty("RowMovement", materializedViewModel.IsRowMovement, PresentationType.UnSupported, OracleDocumenterSR.PropertyNameRowMovement));
			docModel.AddProperty(new IncludableProperty("Staleness", materializedViewModel.Staleness, PresentationType.UnSupported, OracleDocumenterSR.PropertyNameStaleness));
			docModel.AddProperty(new IncludableProperty("Status", materializedViewModel.Status, PresentationType.UnSupported, OracleDocumenterSR.PropertyNameStatus));
			docModel.AddProperty(new IncludableProperty("Updatable", materializedViewModel.IsUpdatable, PresentationType.UnSupported, OracleDocumenterSR.PropertyNameUpdatable));
			docModel.AddProperty(new IncludableProperty("UpdateLog", materializedViewModel.UpdateLog, PresentationType.UnSupported, OracleDocumenterSR.PropertyNameUpdateLog));
			docModel.AddProperty(new IncludableProperty("UseIndex", materializedViewModel.IsUseIndex, PresentationType.UnSupported, OracleDocumenterSR.PropertyNameUseIndex));
			// The value here is the layout model itself rather than a name string, so rendering
			// the owner depends on how that model is shown.
			docModel.AddProperty(new IncludableProperty("OwnerName", layout, PresentationType.UnSupported, DocumenterSR.PropertyNameOwner));
			docModel.AddProperty(new IncludableProperty("Created", materializedViewModel.CreateDate, PresentationType.UnSupported, DocumenterSR.PropertyNameCreated));
			docModel.AddProperty(new IncludableProperty("LastModified", materializedViewModel.ModifyDate, PresentationType.UnSupported, DocumenterSR.PropertyNameLastModified));

			OracleColumnDocBuilder columnDocBuilder = new OracleColumnDocBuilder();
			// Only the columns that BuildVisibleColumnDocs keeps are documented, each built with
			// docModel as its parent.
			docModel.AddMember(new IncludableProperty("Columns", columnDocBuilder.BuildVisibleColumnDocs(materializedViewModel.Columns, docModel), PresentationType.List, true, DocumenterSR.PropertyNameColumns));

			IndexDocBuilder indexDocBuilder = new IndexDocBuilder();
			// Indexes are taken from the view's own members filtered to the Index type, not from a
			// separate index collection.
			docModel.AddMember(new IncludableProperty("Indexes", indexDocBuilder.BuildIndexDocs(materializedViewModel.Members.GetMembersOfType(DbObjectType.Index), docModel), PresentationType.List, true, DocumenterSR.PropertyNameIndexes));

			DmlTriggerModelBuilder triggerModelBuilder = new DmlTriggerModelBuilder();
			// Triggers may come from a table of the same name rather than from the view itself;
			// see GetOriginalTableTriggers.
			docModel.AddMember(new IncludableProperty("Triggers", triggerModelBuilder.CreateTriggerModels(GetOriginalTableTriggers(materializedViewModel), docModel), PresentationType.List, true, OracleDocumenterSR.PropertyNameTriggers));

			// Permissions are resolved against the view's grandparent object, two Parent.Object
			// steps up, and the helper adds the member to docModel itself.
			PermissionDocumenter.AddPermissionsProperty(materializedViewModel, materializedViewModel.Parent.Object.Parent.Object, docModel);

			// The script is produced through the context's container and connection support
			// together with the cached text; this step needs a non-null context.
			ModelBuilderUtils.AddSqlScriptProperty(context.Container, context.ConnectionSupport, _textCache, materializedViewModel, docModel);
			return docModel;
		}

		/// <summary>
		/// Only permission dependencies are built here; listByType is not read.
		/// </summary>
		public void BuildDependencies(IDocModel docModel, IDictionary<DbObjectType, IEnumerable<IDocModel>> listByType)
		{
			PermissionDocumenter.BuildPermissionDependencies(docModel);
		}

		/// <summary>
		/// Looks for the table that shares the view's name in the same parent and, if one exists,
		/// returns that table's triggers instead of the view's.
		/// </summary>
		private IList<IDbObjectModel> GetOriginalTableTriggers(OracleMaterializedViewModel materializedViewModel)
		{
			// Name matching uses string ==, so it is exact and case-sensitive; for a view named
			// SALES_MV, only a Table member of the parent named exactly SALES_MV is picked, and
			// with duplicates the first one wins.
			IDbObjectModel tableModel = materializedViewModel.Parent.Object.Members.GetMembersOfType(DbObjectType.Table).FirstOrDefault(t => t.Name == materializedViewModel.Name);
			// The found model is cast to ITableModel for its Triggers; when no table matches, the
			// view's own Triggers list is used.
			return tableModel != null ? ((ITableModel)tableModel).Triggers : materializedViewModel.Triggers;
		}
	}
}
