using System;
using System.Collections.Generic;
using Devart.SytaTor;
using Devart.SytaTor.DbObjectModels;
using Devart.SytaTor.DbObjectModels.Oracle;
using Devart.SytaTor.Documenter;
using Devart.SytaTor.Documenter.ModelBuilder;
using Devart.SytaTor.Oracle;

namespace DocumenterBuilders;

/// <summary>
/// One builder serves both user-defined and collection types; the type passed to the constructor
/// decides which extra properties appear.
/// </summary>
internal class TypeModelBuilder : IModelBuilder, IEmptyModelBuilder
{
	private ITextCache textCache;

	private DbObjectType objectType;

	public TypeModelBuilder(ITextCache cache, DbObjectType type)
	{
		textCache = cache;
		objectType = type;
	}

	/// <summary>
	/// The template's entry name comes from the builder's type, while the filled entry uses the
	/// object's own type.
	/// </summary>
	public IDocModel Build(IDocModel owner)
	{
		DocModel model = new DocModel(DbObjectType.ToString(objectType, true))
		{
			Owner = owner
		};
		model.AddProperty(new IncludableProperty("Status", null, (PresentationType)1, OracleDocumenterSR.PropertyNameStatus));
		model.AddProperty(new IncludableProperty("OwnerName", null, (PresentationType)1, DocumenterSR.PropertyNameOwner));
		model.AddProperty(new IncludableProperty("DataType", null, (PresentationType)1, DocumenterSR.PropertyNameDataType));
		model.AddProperty(new IncludableProperty("Length", null, (PresentationType)1, DocumenterSR.PropertyNameLength));
		model.AddProperty(new IncludableProperty("Precision", null, (PresentationType)1, DocumenterSR.PropertyNamePrecision));
		model.AddProperty(new IncludableProperty("Scale", null, (PresentationType)1, DocumenterSR.PropertyNameScale));
		model.AddProperty(new IncludableProperty("DataTypeOwner", null, (PresentationType)1, OracleDocumenterSR.PropertyNameTypeOwner));
		model.AddProperty(new IncludableProperty("TypeName", null, (PresentationType)1, OracleDocumenterSR.PropertyNameTypeName));
		model.AddProperty(new IncludableProperty("TypeModification", null, (PresentationType)1, OracleDocumenterSR.PropertyNameTypeModification));
		// ArraySize exists only for collection types, in both template and filled entry, so the
		// two layouts stay aligned.
		if (objectType == DbObjectType.CollectionType)
		{
			model.AddProperty(new IncludableProperty("ArraySize", null, (PresentationType)1, OracleDocumenterSR.PropertyNameArraySize));
		}
		model.AddProperty(new IncludableProperty("Created", null, (PresentationType)1, DocumenterSR.PropertyNameCreated));
		model.AddProperty(new IncludableProperty("LastModified", null, (PresentationType)1, DocumenterSR.PropertyNameLastModified));
		model.AddMember(new IncludableProperty("Permissions", (object?)null, (PresentationType)3, hasHelp: true, DocumenterSR.PropertyNamePermissions));
		model.AddMember(new IncludableProperty("SqlScript", (object?)null, (PresentationType)8, hasHelp: true, DocumenterSR.PropertyNameSqlScript));
		model.AddMember(new IncludableProperty("DependsOn", (object?)null, (PresentationType)6, hasHelp: true, DocumenterSR.PropertyNameDependsOn));
		model.AddMember(new IncludableProperty("UsedBy", (object?)null, (PresentationType)6, hasHelp: true, DocumenterSR.PropertyNameUsedBy));
		return model;
	}

	public IDocModel Build(IDbObjectModel dbObject, IDocModel owner, BuilderContext context)
	{
		OracleTypeModel oracleTypeModel = (OracleTypeModel)(object)dbObject;
		DocModel docModel = new DocModel(DbObjectType.ToString(((DbObjectModel)oracleTypeModel).Type, true));
		docModel.Id = ((DbObjectModel)oracleTypeModel).UID;
		// The image choice follows the builder's type, not the object's type.
		docModel.ImageId = ((objectType != DbObjectType.CollectionType) ? 2423 : 2424);
		docModel.Name = ((DbObjectModel)oracleTypeModel).Name;
		docModel.Owner = owner;
		docModel.AddProperty(new IncludableProperty("Status", oracleTypeModel.Status, (PresentationType)1, OracleDocumenterSR.PropertyNameStatus));
		docModel.AddProperty(new IncludableProperty("OwnerName", owner, (PresentationType)1, DocumenterSR.PropertyNameOwner));
		// DataType.Name may be null, giving a null data type; DataType itself is not null-checked.
		docModel.AddProperty(new IncludableProperty("DataType", oracleTypeModel.DataType.Name?.ToUpperInvariant(), (PresentationType)1, DocumenterSR.PropertyNameDataType));
		// Length, precision and scale stay null when the data type object is not an
		// IDataTypeModel.
		IDataTypeModel dataTypeModel = oracleTypeModel.DataType.Object as IDataTypeModel;
		// For INTERVAL DAY TO SECOND the precision and scale values are relabelled as day and
		// second, matched case-insensitively, so "interval day to second" counts too.
		bool isDayToSecondInterval = string.Equals(oracleTypeModel.DataType.Name, "INTERVAL DAY TO SECOND", StringComparison.InvariantCultureIgnoreCase);
		docModel.AddProperty(new IncludableProperty("Length", dataTypeModel?.Length, (PresentationType)1, DocumenterSR.PropertyNameLength));
		docModel.AddProperty(new IncludableProperty("Precision", dataTypeModel?.Precision, (PresentationType)1, isDayToSecondInterval ? OracleDocumenterSR.PropertyNameDay : DocumenterSR.PropertyNamePrecision));
		docModel.AddProperty(new IncludableProperty("Scale", dataTypeModel?.Scale, (PresentationType)1, isDayToSecondInterval ? OracleDocumenterSR.PropertyNameSecond : DocumenterSR.PropertyNameScale));
		docModel.AddProperty(new IncludableProperty("DataTypeOwner", oracleTypeModel.TypeOwner, (PresentationType)1, OracleDocumenterSR.PropertyNameTypeOwner));
		docModel.AddProperty(new IncludableProperty("TypeName", oracleTypeModel.TypeName, (PresentationType)1, OracleDocumenterSR.PropertyNameTypeName));
		docModel.AddProperty(new IncludableProperty("TypeModification", oracleTypeModel.TypeModification, (PresentationType)1, OracleDocumenterSR.PropertyNameTypeModification));
		if (objectType == DbObjectType.CollectionType)
		{
			docModel.AddProperty(new IncludableProperty("ArraySize", oracleTypeModel.ArraySize, (PresentationType)1, OracleDocumenterSR.PropertyNameArraySize));
		}
		docModel.AddProperty(new IncludableProperty("Created", oracleTypeModel.CreateDate, (PresentationType)1, DocumenterSR.PropertyNameCreated));
		docModel.AddProperty(new IncludableProperty("LastModified", oracleTypeModel.ModifyDate, (PresentationType)1, DocumenterSR.PropertyNameLastModified));
		// Permissions are gathered from two levels above the type's parent; a missing level
		// throws.
		PermissionDocumenter.AddPermissionsProperty(oracleTypeModel, ((DbObjectModel)oracleTypeModel).Parent.Object.Parent.Object, docModel);
		ModelBuilderUtils.AddSqlScriptProperty(context.Container, context.ConnectionSupport, textCache, (IDbObjectModel)(object)oracleTypeModel, docModel);
		return docModel;
	}

	public void BuildDependencies(IDocModel model, IDictionary<DbObjectType, IEnumerable<IDocModel>> models)
	{
		PermissionDocumenter.BuildPermissionDependencies(model);
	}
}
