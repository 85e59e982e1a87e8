/*
 * Builds "Table" documentation models for Oracle tables. The owner-only Build returns a template
 * that lists every property and member name with null values. The full Build fills the same names
 * in the same order from an OracleTableModel. It hands columns, indexes, triggers, foreign keys
 * and check constraints to their own builders, with the new model as their owner. Temporal
 * validity periods get their own list, and a check constraint that matches a period by name and
 * columns is left out of the check list. The text cache given to the constructor is passed on when
 * the SQL script is added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Devart.SytaTor;
using Devart.SytaTor.DbObjectModels;
using Devart.SytaTor.DbObjectModels.Oracle;
using Devart.SytaTor.Documenter;
using Devart.SytaTor.Documenter.ModelBuilder;
using Devart.SytaTor.Oracle;
namespace DocumenterBuilders;

internal class TableModelBuilder : IModelBuilder, IEmptyModelBuilder
{
	/// <summary>
	/// Held for the builder's lifetime and handed to ModelBuilderUtils.AddSqlScriptProperty each
	/// time a filled model is built.
	/// </summary>
	private ITextCache textCache;

	public TableModelBuilder(ITextCache textCache)
	{
		this.textCache = textCache;
	}

	/// <summary>
	/// Each entry here mirrors one in the filled Build, with the same name, presentation type and
	/// caption. A change to one list therefore needs the same change in the other.
	/// </summary>
	public IDocModel Build(IDocModel owner)
	{
		DocModel model = new DocModel("Table")
		{
			Owner = owner
		};
		model.AddProperty(new IncludableProperty("IndexOrganized", null, PresentationType.String, OracleDocumenterSR.PropertyNameIndexOrganized));
		model.AddProperty(new IncludableProperty("ObjectBased", null, PresentationType.String, OracleDocumenterSR.PropertyNameObjectBased));
		model.AddProperty(new IncludableProperty("ObjectName", null, PresentationType.String, OracleDocumenterSR.PropertyNameObjectName));
		model.AddProperty(new IncludableProperty("ObjectOwner", null, PresentationType.String, OracleDocumenterSR.PropertyNameObjectOwner));
		model.AddProperty(new IncludableProperty("ObjectIdentifierIsPrimaryKey", null, PresentationType.String, OracleDocumenterSR.PropertyNameObjectIdentifierIsPrimaryKey));
		model.AddProperty(new IncludableProperty("Temporary", null, PresentationType.String, OracleDocumenterSR.PropertyNameTemporary));
		model.AddProperty(new IncludableProperty("TemporarySession", null, PresentationType.String, OracleDocumenterSR.PropertyNameTemporarySession));
		model.AddProperty(new IncludableProperty("ClusterName", null, PresentationType.String, OracleDocumenterSR.PropertyNameClusterName));
		model.AddProperty(new IncludableProperty("Partitioned", null, PresentationType.String, OracleDocumenterSR.PropertyNamePartitioned));
		model.AddProperty(new IncludableProperty("Compression", null, PresentationType.String, OracleDocumenterSR.PropertyNameCompression));
		model.AddProperty(new IncludableProperty("ReadOnly", null, PresentationType.String, OracleDocumenterSR.PropertyNameReadOnly));
		model.AddProperty(new IncludableProperty("Status", null, PresentationType.String, OracleDocumenterSR.PropertyNameStatus));
		model.AddProperty(new IncludableProperty("BackedUp", null, PresentationType.String, OracleDocumenterSR.PropertyNameBackedUp));
		model.AddProperty(new IncludableProperty("FlashbackArchiveName", null, PresentationType.String, OracleDocumenterSR.PropertyNameFlashbackArchiveName));
		model.AddProperty(new IncludableProperty("RowMovement", null, PresentationType.String, OracleDocumenterSR.PropertyNameRowMovement));
		model.AddProperty(new IncludableProperty("ResultCache", null, PresentationType.String, OracleDocumenterSR.PropertyNameResultCache));
		model.AddProperty(new IncludableProperty("OwnerName", null, PresentationType.String, DocumenterSR.PropertyNameOwner));
		model.AddProperty(new IncludableProperty("Created", null, PresentationType.String, DocumenterSR.PropertyNameCreated));
		model.AddProperty(new IncludableProperty("LastModified", null, PresentationType.String, DocumenterSR.PropertyNameLastModified));
		model.AddMember(new IncludableProperty("Description", null, PresentationType.Text, DocumenterSR.PropertyNameDescription));
		model.AddMember(new IncludableProperty("Columns", null, PresentationType.List, isList: true, DocumenterSR.PropertyNameColumns));
		model.AddMember(new IncludableProperty("VirtualColumns", null, PresentationType.List, isList: true, OracleDocumenterSR.PropertyNameVirtualColumns));
		model.AddMember(new IncludableProperty("Indexes", null, PresentationType.List, isList: true, DocumenterSR.PropertyNameIndexes));
		model.AddMember(new IncludableProperty("Triggers", null, PresentationType.List, isList: true, OracleDocumenterSR.PropertyNameTriggers));
		model.AddMember(new IncludableProperty("ForeignKeys", null, PresentationType.List, isList: true, DocumenterSR.PropertyNameForeignKeys));
		model.AddMember(new IncludableProperty("CheckConstraints", null, PresentationType.List, isList: true, OracleDocumenterSR.PropertyNameCheckConstraints));
		model.AddMember(new IncludableProperty("TemporalValidityPeriod", null, PresentationType.List, isList: true, OracleDocumenterSR.PropertyNamePeriod));
		model.AddMember(new IncludableProperty("Permissions", null, PresentationType.List, isList: true, DocumenterSR.PropertyNamePermissions));
		model.AddMember(new IncludableProperty("SqlScript", null, PresentationType.TextScript, isList: true, DocumenterSR.PropertyNameSqlScript));
		model.AddMember(new IncludableProperty("DependsOn", null, PresentationType.StringList, isList: true, DocumenterSR.PropertyNameDependsOn));
		model.AddMember(new IncludableProperty("UsedBy", null, PresentationType.StringList, isList: true, DocumenterSR.PropertyNameUsedBy));
		return model;
	}

	public IDocModel Build(IDbObjectModel dbObject, IDocModel owner, BuilderContext context)
	{
		// The cast is unchecked, so any object that is not an OracleTableModel throws
		// InvalidCastException.
		OracleTableModel table = (OracleTableModel)dbObject;
		DocModel model = new DocModel("Table");
		model.Id = table.UID;
		model.Name = table.Name;
		model.ImageId = 1009;
		model.Owner = owner;
		model.AddMember(new IncludableProperty("Description", table.Description, PresentationType.Text, DocumenterSR.PropertyNameDescription));
		// IndexOrganized, Compression, ReadOnly, FlashbackArchiveName and ResultCache go through
		// GetValueOrNotSupported. The plain flags such as ObjectBased are stored as they are.
		model.AddProperty(new IncludableProperty("IndexOrganized", table.IsIndexOrganized.GetValueOrNotSupported(), PresentationType.String, OracleDocumenterSR.PropertyNameIndexOrganized));
		model.AddProperty(new IncludableProperty("ObjectBased", table.IsObjectBased, PresentationType.String, OracleDocumenterSR.PropertyNameObjectBased));
		model.AddProperty(new IncludableProperty("ObjectName", table.ObjectName, PresentationType.String, OracleDocumenterSR.PropertyNameObjectName));
		model.AddProperty(new IncludableProperty("ObjectOwner", table.ObjectOwnerName, PresentationType.String, OracleDocumenterSR.PropertyNameObjectOwner));
		model.AddProperty(new IncludableProperty("ObjectIdentifierIsPrimaryKey", table.ObjectIdentifierIsPrimaryKey, PresentationType.String, OracleDocumenterSR.PropertyNameObjectIdentifierIsPrimaryKey));
		model.AddProperty(new IncludableProperty("Temporary", table.IsTemporary, PresentationType.String, OracleDocumenterSR.PropertyNameTemporary));
		model.AddProperty(new IncludableProperty("TemporarySession", table.IsTemporarySession, PresentationType.String, OracleDocumenterSR.PropertyNameTemporarySession));
		// ClusterName is null when the table has no cluster.
		model.AddProperty(new IncludableProperty("ClusterName", table.Cluster?.Name, PresentationType.String, OracleDocumenterSR.PropertyNameClusterName));
		model.AddProperty(new IncludableProperty("Partitioned", table.IsPartitioned, PresentationType.String, OracleDocumenterSR.PropertyNamePartitioned));
		model.AddProperty(new IncludableProperty("Compression", table.IsCompression.GetValueOrNotSupported(), PresentationType.String, OracleDocumenterSR.PropertyNameCompression));
		model.AddProperty(new IncludableProperty("ReadOnly", table.IsReadOnly.GetValueOrNotSupported(), PresentationType.String, OracleDocumenterSR.PropertyNameReadOnly));
		model.AddProperty(new IncludableProperty("Status", table.Status, PresentationType.String, OracleDocumenterSR.PropertyNameStatus));
		model.AddProperty(new IncludableProperty("BackedUp", table.IsBackedUp, PresentationType.String, OracleDocumenterSR.PropertyNameBackedUp));
		model.AddProperty(new IncludableProperty("FlashbackArchiveName", table.FlashbackArchiveName.GetValueOrNotSupported(), PresentationType.String, OracleDocumenterSR.PropertyNameFlashbackArchiveName));
		model.AddProperty(new IncludableProperty("RowMovement", table.IsRowMovement, PresentationType.String, OracleDocumenterSR.PropertyNameRowMovement));
		model.AddProperty(new IncludableProperty("ResultCache", table.ResultCache.GetValueOrNotSupported(), PresentationType.String, OracleDocumenterSR.PropertyNameResultCache));
		// The value is the owner doc model object itself, not a string name.
		model.AddProperty(new IncludableProperty("OwnerName", owner, PresentationType.String, DocumenterSR.PropertyNameOwner));
		model.AddProperty(new IncludableProperty("Created", table.CreateDate, PresentationType.String, DocumenterSR.PropertyNameCreated));
		model.AddProperty(new IncludableProperty("LastModified", table.ModifyDate, PresentationType.String, DocumenterSR.PropertyNameLastModified));
		OracleColumnDocBuilder columnBuilder = new OracleColumnDocBuilder();
		// Both column lists are built from the same table.Columns. BuildVisibleColumnDocs also
		// receives this model as owner, but BuildExpressionDocs does not.
		model.AddMember(new IncludableProperty("Columns", columnBuilder.BuildVisibleColumnDocs(table.Columns, model), PresentationType.List, isList: true, DocumenterSR.PropertyNameColumns));
		model.AddMember(new IncludableProperty("VirtualColumns", columnBuilder.BuildExpressionDocs(table.Columns), PresentationType.List, isList: true, OracleDocumenterSR.PropertyNameVirtualColumns));
		IndexDocBuilder indexBuilder = new IndexDocBuilder();
		// Indexes, and later foreign keys, check constraints and periods, are picked out of
		// table.Members by DbObjectType.
		model.AddMember(new IncludableProperty("Indexes", indexBuilder.BuildIndexDocs(table.Members.GetMembersOfType(DbObjectType.Index), model), PresentationType.List, isList: true, DocumenterSR.PropertyNameIndexes));
		DmlTriggerModelBuilder triggerBuilder = new DmlTriggerModelBuilder();
		// Triggers come from table.Triggers rather than Members, and they are built with this
		// table model as their owner.
		model.AddMember(new IncludableProperty("Triggers", triggerBuilder.CreateTriggerModels(table.Triggers, model), PresentationType.List, isList: true, OracleDocumenterSR.PropertyNameTriggers));
		ForeignKeyDocBuilder foreignKeyBuilder = new ForeignKeyDocBuilder();
		model.AddMember(new IncludableProperty("ForeignKeys", foreignKeyBuilder.BuildForeignKeyDocs(table.Members.GetMembersOfType(DbObjectType.ForeignKey), model), PresentationType.List, isList: true, DocumenterSR.PropertyNameForeignKeys));
		CheckConstraintModelBuilder checkConstraintBuilder = new CheckConstraintModelBuilder();
		IList<IDbObjectModel> checkConstraints = table.Members.GetMembersOfType(DbObjectType.CheckConstraint);
		IList<IDbObjectModel> periods = table.Members.GetMembersOfType(DbObjectType.Period);
		// Filtering runs only when at least one period exists. With no periods the list passes
		// through unchanged, including any item that is not an OracleCheckConstraintModel.
		if (periods.Any())
		{
			// ToList fixes the filtered result before it goes to the builder. Constraints that
			// mirror a period are dropped here and shown only through the period list.
			checkConstraints = checkConstraints.Where(constraint => IsUnmatchedCheckConstraint(constraint, periods)).ToList();
		}
		model.AddMember(new IncludableProperty("CheckConstraints", checkConstraintBuilder.BuildCheckConstraints(checkConstraints, model), PresentationType.List, isList: true, OracleDocumenterSR.PropertyNameCheckConstraints));
		// Every period is documented, whether or not a constraint matched it. With no periods this
		// member holds an empty list.
		model.AddMember(new IncludableProperty("TemporalValidityPeriod", BuildPeriodDocs(periods), PresentationType.List, isList: true, OracleDocumenterSR.PropertyNamePeriod));
		// Permissions are resolved against the table's grandparent, reached through two
		// Parent.Object steps. The table model receives the permissions property.
		PermissionDocumenter.AddPermissionsProperty(table, table.Parent.Object.Parent.Object, model);
		// Here context is dereferenced, so this overload needs a non-null BuilderContext, unlike
		// the trigger builder, which never reads it.
		ModelBuilderUtils.AddSqlScriptProperty(context.Container, context.ConnectionSupport, textCache, table, model);
		return model;
	}

	public void BuildDependencies(IDocModel model, IDictionary<DbObjectType, IEnumerable<IDocModel>> models)
	{
		// Only permission dependencies are resolved; the models dictionary is not read.
		PermissionDocumenter.BuildPermissionDependencies(model);
	}

	private IncludableList<IDocModel> BuildPeriodDocs(IEnumerable<IDbObjectModel> periods)
	{
		// Count() enumerates the sequence once to size the list, and the foreach enumerates it
		// again.
		IncludableList<IDocModel> list = new IncludableList<IDocModel>(periods.Count());
		// The typed foreach casts each item, so a non-period object in the list throws
		// InvalidCastException.
		foreach (OracleTemporalValidityPeriodModel period in periods)
		{
			DocModel periodModel = new DocModel("TemporalValidityPeriod");
			// The name is taken from the predefined "Name" property and made visible, in the same
			// way as trigger models.
			Property nameProperty = (Property)periodModel.GetProperty("Name");
			nameProperty.Value = period.Name;
			nameProperty.Visible = true;
			// StartTime and EndTime hold column names, or null when that column is missing.
			periodModel.AddProperty(new IncludableProperty("StartTime", period.StartColumn?.Name, PresentationType.String, OracleDocumenterSR.PropertyNamePeriodStart));
			periodModel.AddProperty(new IncludableProperty("EndTime", period.EndColumn?.Name, PresentationType.String, OracleDocumenterSR.PropertyNamePeriodEnd));
			list.Add(periodModel);
		}
		return list;
	}

	private static bool IsUnmatchedCheckConstraint(IDbObjectModel item, IList<IDbObjectModel> periods)
	{
		OracleCheckConstraintModel checkConstraint = item as OracleCheckConstraintModel;
		// The result is false for an item that is not an OracleCheckConstraintModel, so the filter
		// drops it. It is true only for a real check constraint that no period matches.
		return (object)checkConstraint != null && !periods.Any(period => MatchesPeriod(checkConstraint, period));
	}

	private static bool MatchesPeriod(OracleCheckConstraintModel checkConstraint, IDbObjectModel item)
	{
		OracleTemporalValidityPeriodModel period = item as OracleTemporalValidityPeriodModel;
		// The first test is a name prefix test: the constraint name must begin with the period's
		// name. For a period P, a constraint named P_CHK passes and X_CHK fails.
		if ((object)period != null && checkConstraint.Name.StartsWith(item.Name))
		{
			// Both the start and the end column names must occur in the constraint's expression.
			// For a period P with columns S and E, the constraint P_CHK with expression "S < E"
			// passes both IndexOf checks and counts as matching.
			if (checkConstraint.LogicalExpression.IndexOf(period.StartColumn?.Name) >= 0)
			{
				return checkConstraint.LogicalExpression.IndexOf(period.EndColumn?.Name) >= 0;
			}
		}
		// This is reached when the item is not a period, the name prefix differs, or the start
		// column is not found.
		return false;
	}
}
