/*
 * Builds documentation models for a materialized view log in two shapes: an empty template with
 * every value set to null, and a filled model taken from a materialized view log object model.
 * Both Build overloads add the same property keys in the same order, so the template and the
 * filled model line up entry by entry; a property added to one must be added to the other at the
 * same position. The filled model also gets a Columns list from BuildColumns and a script entry
 * added through ModelBuilderUtils with the stored text cache. BuildDependencies adds nothing.
 */
using System.Collections.Generic;

using Devart.SytaTor;
using Devart.SytaTor.DbObjectModels.Oracle;
using Devart.SytaTor.Documenter;
using Devart.SytaTor.Documenter.ModelBuilder;
using Devart.SytaTor.Oracle;

namespace DocumenterBuilders
{
	/// <summary>
	/// A builder class for creating Oracle materialized view log documentation models with and without model parameter.
	/// </summary>
	internal class MaterializedViewLogModelBuilder : IModelBuilder, IEmptyModelBuilder
	{
		/// <summary>
		/// Used only when the filled model's SQL script entry is added through ModelBuilderUtils.
		/// </summary>
		private readonly ITextCache textCache;

		/// <summary>
		/// Constructs instance of <see cref="MaterializedViewLogModelBuilder"/>.
		/// </summary>
		public MaterializedViewLogModelBuilder(ITextCache TextCache)
		{
			// Stored as given, without a null check.
			this.textCache = TextCache;
		}

		/// <summary>
		/// Creates empty Oracle materialized view documentation model.
		/// </summary>
		/// <param name="parent">The parent model or null (Nothing in Visual Basic, nullptr in Managed C++).</param>
		/// <returns>An instance of <see cref="T:Devart.SytaTor.Documenter.IDocModel"/>; Nothing, if the model could not be constructed.</returns>
		public IDocModel Build(IDocModel parent)
		{
			// Remarks:
			// All include properties are explicitly initialized with null value for the purpose of preserving common order of properties for all models.
			DocModel docModel = new DocModel("MaterializedViewLog")
			{
				Owner = parent
			};
			// Each entry pairs a property key with a display label from the resource strings; the
			// filled overload repeats the same keys.
			docModel.AddProperty(new IncludableProperty("Cache", null, PresentationType.Label, OracleDocumenterSR.PropertyNameCache));
			docModel.AddProperty(new IncludableProperty("CommitScn", null, PresentationType.Label, OracleDocumenterSR.PropertyNameCommitScn));
			docModel.AddProperty(new IncludableProperty("Degree", null, PresentationType.Label, OracleDocumenterSR.PropertyNameDegree));
			docModel.AddProperty(new IncludableProperty("FilterColumns", null, PresentationType.Label, OracleDocumenterSR.PropertyNameFilterColumns));
			docModel.AddProperty(new IncludableProperty("IncludeNewValues", null, PresentationType.Label, OracleDocumenterSR.PropertyNameIncludeNewValues));
			docModel.AddProperty(new IncludableProperty("Instances", null, PresentationType.Label, OracleDocumenterSR.PropertyNameInstances));
			docModel.AddProperty(new IncludableProperty("Logging", null, PresentationType.Label, OracleDocumenterSR.PropertyNameLogging));
			docModel.AddProperty(new IncludableProperty("Master", null, PresentationType.Label, OracleDocumenterSR.PropertyNameMaster));
			// OwnerName takes its label from the general DocumenterSR set rather than
			// OracleDocumenterSR; in the filled overload its value is the parent model.
			docModel.AddProperty(new IncludableProperty("OwnerName", null, PresentationType.Label, Devart.SytaTor.DocumenterSR.PropertyNameOwner));
			docModel.AddProperty(new IncludableProperty("Partitioned", null, PresentationType.Label, OracleDocumenterSR.PropertyNamePartitioned));
			docModel.AddProperty(new IncludableProperty("PurgeAsynchronous", null, PresentationType.Label, OracleDocumenterSR.PropertyNamePurgeAsynchronous));
			docModel.AddProperty(new IncludableProperty("PurgeInterval", null, PresentationType.Label, OracleDocumenterSR.PropertyNamePurgeInterval));
			docModel.AddProperty(new IncludableProperty("PurgeIntervalType", null, PresentationType.Label, OracleDocumenterSR.PropertyNamePurgeIntervalType));
			docModel.AddProperty(new IncludableProperty("PurgeStart", null, PresentationType.Label, OracleDocumenterSR.PropertyNamePurgeStart));
			docModel.AddProperty(new IncludableProperty("Status", null, PresentationType.Label, OracleDocumenterSR.PropertyNameStatus));
			docModel.AddProperty(new IncludableProperty("IsWithObjectId", null, PresentationType.Label, OracleDocumenterSR.PropertyNameWithObjectId));
			docModel.AddProperty(new IncludableProperty("IsWithPrimaryKey", null, PresentationType.Label, OracleDocumenterSR.PropertyNameWithPrimaryKey));
			docModel.AddProperty(new IncludableProperty("IsWithRowId", null, PresentationType.Label, OracleDocumenterSR.PropertyNameWithRowId));
			docModel.AddProperty(new IncludableProperty("IsWithSequence", null, PresentationType.Label, OracleDocumenterSR.PropertyNameWithSequence));
			// Created and LastModified also use the shared DocumenterSR labels, as in the filled
			// overload.
			docModel.AddProperty(new IncludableProperty("Created", null, PresentationType.Label, DocumenterSR.PropertyNameCreated));
			docModel.AddProperty(new IncludableProperty("LastModified", null, PresentationType.Label, DocumenterSR.PropertyNameLastModified));
			// Columns and SqlScript go in through AddMember with a true flag and Element or
			// SqlScript presentation, not as Label properties.
			docModel.AddMember(new IncludableProperty("Columns", null, PresentationType.Element, true, DocumenterSR.PropertyNameColumns));
			// The filled overload adds no inline entry for SqlScript; it calls
			// ModelBuilderUtils.AddSqlScriptProperty instead, so that call must stay the last step
			// there to keep the order.
			docModel.AddMember(new IncludableProperty("SqlScript", null, PresentationType.SqlScript, true, DocumenterSR.PropertyNameSqlScript));

			return docModel;
		}

		/// <summary>
		/// Creates Oracle materialized view log documentation model with the specified parameter.
		/// </summary>
		/// <param name="dbModel">The Oracle materialized view log model.</param>
		/// <param name="parent">The parent model or null (Nothing in Visual Basic, nullptr in Managed C++).</param>
		/// <param name="context">The builder context.</param>
		/// <returns>An instance of <see cref="T:Devart.SytaTor.Documenter.IDocModel"/>; Nothing, if the model could not be constructed.</returns>
		public IDocModel Build(IDbObjectModel dbModel, IDocModel parent, BuilderContext context)
		{
			// A model of any other type makes this cast throw InvalidCastException; a null dbModel
			// passes the cast and then fails on the UID read below.
			OracleMaterializedViewLogModel oracleMaterializedViewLogModel = (OracleMaterializedViewLogModel)dbModel;
			DocModel docModel = new DocModel("MaterializedViewLog");
			docModel.Id = oracleMaterializedViewLogModel.UID;
			// The log is named after its master object, so the displayed name equals the Master
			// property added below.
			docModel.Name = oracleMaterializedViewLogModel.Master.Name;
			docModel.ImageId = 1021;
			docModel.Owner = parent;

			// The order of adding properties matches the empty model.
			docModel.AddProperty(new IncludableProperty("Cache", oracleMaterializedViewLogModel.IsCache, PresentationType.Label, OracleDocumenterSR.PropertyNameCache));
			// CommitScn and the three Purge values below go through GetValueOrNotSupported; the
			// other values are passed as they are.
			docModel.AddProperty(new IncludableProperty("CommitScn", oracleMaterializedViewLogModel.IsCommitScn.GetValueOrNotSupported(), PresentationType.Label, OracleDocumenterSR.PropertyNameCommitScn));
			docModel.AddProperty(new IncludableProperty("Degree", oracleMaterializedViewLogModel.Degree, PresentationType.Label, OracleDocumenterSR.PropertyNameDegree));
			docModel.AddProperty(new IncludableProperty("FilterColumns", oracleMaterializedViewLogModel.IsFilterColumns, PresentationType.Label, OracleDocumenterSR.PropertyNameFilterColumns));
			docModel.AddProperty(new IncludableProperty("IncludeNewValues", oracleMaterializedViewLogModel.IsIncludeNewValues, PresentationType.Label, OracleDocumenterSR.PropertyNameIncludeNewValues));
			docModel.AddProperty(new IncludableProperty("Instances", oracleMaterializedViewLogModel.Instances, PresentationType.Label, OracleDocumenterSR.PropertyNameInstances));
			docModel.AddProperty(new IncludableProperty("Logging", oracleMaterializedViewLogModel.Logging, PresentationType.Label, OracleDocumenterSR.PropertyNameLogging));
			docModel.AddProperty(new IncludableProperty("Master", oracleMaterializedViewLogModel.Master.Name, PresentationType.Label, OracleDocumenterSR.PropertyNameMaster));
			// Unlike the other entries, OwnerName holds the parent document model itself rather
			// than a string, and it is null when parent is null.
			docModel.AddProperty(new IncludableProperty("OwnerName", parent, PresentationType.Label, Devart.SytaTor.DocumenterSR.PropertyNameOwner));
			docModel.AddProperty(new IncludableProperty("Partitioned", oracleMaterializedViewLogModel.IsPartitioned, PresentationType.Label, OracleDocumenterSR.PropertyNamePartitioned));
			docModel.AddProperty(new IncludableProperty("PurgeAsynchronous", oracleMaterializedViewLogModel.IsPurgeAsynchronous.GetValueOrNotSupported(), PresentationType.Label, OracleDocumenterSR.PropertyNamePurgeAsynchronous));
			docModel.AddProperty(new IncludableProperty("PurgeInterval", oracleMaterializedViewLogModel.PurgeInterval.GetValueOrNotSupported(), PresentationType.Label, OracleDocumenterSR.PropertyNamePurgeInterval));
			docModel.AddProperty(new IncludableProperty("PurgeIntervalType", oracleMaterializedViewLogModel.PurgeIntervalType.GetValueOrNotSupported(), PresentationType.Label, OracleDocumenterSR.PropertyNamePurgeIntervalType));
			docModel.AddProperty(new IncludableProperty("PurgeStart", oracleMaterializedViewLogModel.PurgeStart, PresentationType.Label, OracleDocumenterSR.PropertyNamePurgeStart));
			docModel.AddProperty(new IncludableProperty("Status", oracleMaterializedViewLogModel.Status, PresentationType.Label, OracleDocumenterSR.PropertyNameStatus));
			docModel.AddProperty(new IncludableProperty("IsWithObjectId", oracleMaterializedViewLogModel.IsWithObjectId, PresentationType.Label, OracleDocumenterSR.PropertyNameWithObjectId));
			docModel.AddProperty(new IncludableProperty("IsWithPrimaryKey", oracleMaterializedViewLogModel.IsWithPrimaryKey, PresentationType.Label, OracleDocumenterSR.PropertyNameWithPrimaryKey));
			docModel.AddProperty(new IncludableProperty("IsWithRowId", oracleMaterializedViewLogModel.IsWithRowId, PresentationType.Label, OracleDocumenterSR.PropertyNameWithRowId));
			docModel.AddProperty(new IncludableProperty("IsWithSequence", oracleMaterializedViewLogModel.IsWithSequence, PresentationType.Label, OracleDocumenterSR.PropertyNameWithSequence));
			docModel.AddProperty(new IncludableProperty("Created", oracleMaterializedViewLogModel.CreateDate, PresentationType.Label, DocumenterSR.PropertyNameCreated));
			docModel.AddProperty(new IncludableProperty("LastModified", oracleMaterializedViewLogModel.ModifyDate, PresentationType.Label, DocumenterSR.PropertyNameLastModified));
			// Columns are converted at once; a null Columns list would throw in BuildColumns when
			// it reads Count.
			docModel.AddMember(new IncludableProperty("Columns", BuildColumns(oracleMaterializedViewLogModel.Columns), PresentationType.Element, true, DocumenterSR.PropertyNameColumns));
			// Called last, after Columns, so the script entry takes the final slot, as SqlScript
			// does in the empty template.
			ModelBuilderUtils.AddSqlScriptProperty(context.Container, context.ConnectionSupport, this.textCache, oracleMaterializedViewLogModel, docModel);
			return docModel;
		}

		/// <summary>
		/// Empty on purpose of the interface: no dependency links are added here, whatever
		/// childModels holds.
		/// </summary>
		public void BuildDependencies(IDocModel parent, IDictionary<DbObjectType, IEnumerable<IDocModel>> childModels)
		{
		}

		/// <summary>
		/// Wraps each column as a Column model that shows its name and primary-key flag. The list
		/// is sized up front to the column count, and an empty input yields an empty list.
		/// </summary>
		private IncludableList<IDocModel> BuildColumns(IList<IColumnModel> columns)
		{
			IncludableList<IDocModel> includableList = new IncludableList<IDocModel>(columns.Count);
			foreach (IColumnModel item in columns)
			{
				// Every item must be an OracleColumnModel; any other IColumnModel implementation
				// makes this cast throw.
				OracleColumnModel oracleColumnModel = (OracleColumnModel)item;
				DocModel docModel = new DocModel("Column");
				// Relies on a new DocModel already holding a Name entry of type Property; the
				// value is set here and made visible.
				Property property = (Property)docModel.GetProperty("Name");
				property.Value = oracleColumnModel.Name;
				property.Visible = true;
				// Primary is the only property added; everything else about the column keeps the
				// model's defaults.
				docModel.AddProperty(new IncludableProperty("Primary", oracleColumnModel.IsPrimary, PresentationType.Label, OracleDocumenterSR.PropertyNamePrimary));
				includableList.Add(docModel);
			}
			return includableList;
		}
	}
}
