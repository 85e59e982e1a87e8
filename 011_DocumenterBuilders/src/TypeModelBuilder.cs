/*
 * Builds documentation models for user-defined types, with the object kind fixed for each builder
 * instance when it is constructed. That kind decides whether an ArraySize entry is added and which
 * image id is used, and it also supplies the template's type name. The populated build takes its
 * type name from the type object's own kind instead. Length, precision and scale are read through
 * IDataTypeModel when the data type provides it, and their labels change for the day-to-second
 * interval type. Permissions and the SQL script are attached last, and dependency building only
 * wires up permissions.
 */
using System;
using System.Collections.Generic;
using Devart.SytaTor;
using Devart.SytaTor.DbObjectModels;
using Devart.SytaTor.DbObjectModels.Oracle;
using Devart.SytaTor.Documenter;
using Devart.SytaTor.Documenter.ModelBuilder;
using Devart.SytaTor.Oracle;

namespace DocumenterBuilders;

internal class TypeModelBuilder : IModelBuilder, IEmptyModelBuilder
{
	private ITextCache textCache;

	/// <summary>
	/// Kind fixed for this instance; CollectionType enables the ArraySize entry in both builds, so
	/// the template and the populated model keep the same keys.
	/// </summary>
	private DbObjectType objectType;

	public TypeModelBuilder(ITextCache cache, DbObjectType type)
	{
		textCache = cache;
		objectType = type;
	}

	/// <summary>
	/// Template with null values; a CollectionType builder registers one more property, ArraySize,
	/// than a builder for any other kind.
	/// </summary>
	public IDocModel Build(IDocModel owner)
	{
		DocModel model = new DocModel(DbObjectType.ToString(objectType, true))
		{
			Owner = owner
		};
		model.AddProperty(new IncludableProperty("Status", null, PresentationType.String, OracleDocumenterSR.PropertyNameStatus));
		model.AddProperty(new IncludableProperty("OwnerName", null, PresentationType.String, DocumenterSR.PropertyNameOwner));
		model.AddProperty(new IncludableProperty("DataType", null, PresentationType.String, DocumenterSR.PropertyNameDataType));
		model.AddProperty(new IncludableProperty("Length", null, PresentationType.String, DocumenterSR.PropertyNameLength));
		model.AddProperty(new IncludableProperty("Precision", null, PresentationType.String, DocumenterSR.PropertyNamePrecision));
		model.AddProperty(new IncludableProperty("Scale", null, PresentationType.String, DocumenterSR.PropertyNameScale));
		model.AddProperty(new IncludableProperty("DataTypeOwner", null, PresentationType.String, OracleDocumenterSR.PropertyNameTypeOwner));
		model.AddProperty(new IncludableProperty("TypeName", null, PresentationType.String, OracleDocumenterSR.PropertyNameTypeName));
		model.AddProperty(new IncludableProperty("TypeModification", null, PresentationType.String, OracleDocumenterSR.PropertyNameTypeModification));
		if (objectType == DbObjectType.CollectionType)
		{
			model.AddProperty(new IncludableProperty("ArraySize", null, PresentationType.String, OracleDocumenterSR.PropertyNameArraySize));
		}
		model.AddProperty(new IncludableProperty("Created", null, PresentationType.String, DocumenterSR.PropertyNameCreated));
		model.AddProperty(new IncludableProperty("LastModified", null, PresentationType.String, DocumenterSR.PropertyNameLastModified));
		model.AddMember(new IncludableProperty("Permissions", null, PresentationType.List, hasHelp: true, DocumenterSR.PropertyNamePermissions));
		model.AddMember(new IncludableProperty("SqlScript", null, PresentationType.SqlScript, hasHelp: true, DocumenterSR.PropertyNameSqlScript));
		model.AddMember(new IncludableProperty("DependsOn", null, PresentationType.Collection, hasHelp: true, DocumenterSR.PropertyNameDependsOn));
		model.AddMember(new IncludableProperty("UsedBy", null, PresentationType.Collection, hasHelp: true, DocumenterSR.PropertyNameUsedBy));
		return model;
	}

	public IDocModel Build(IDbObjectModel dbObject, IDocModel owner, BuilderContext context)
	{
		// Throws InvalidCastException if the object is not a type model.
		OracleTypeModel oracleTypeModel = (OracleTypeModel)dbObject;
		// The type name comes from the object's own Type, while the image id and ArraySize below
		// follow the constructor's objectType, so the two can disagree if this builder receives an
		// object of another kind.
		DocModel docModel = new DocModel(DbObjectType.ToString(oracleTypeModel.Type, true));
		docModel.Id = oracleTypeModel.UID;
		// CollectionType selects one image id, and every other kind selects the other.
		docModel.ImageId = ((objectType != DbObjectType.CollectionType) ? 2423 : 2424);
		docModel.Name = oracleTypeModel.Name;
		docModel.Owner = owner;
		docModel.AddProperty(new IncludableProperty("Status", oracleTypeModel.Status, PresentationType.String, OracleDocumenterSR.PropertyNameStatus));
		// Stores the owner model itself as the value, not its name.
		docModel.AddProperty(new IncludableProperty("OwnerName", owner, PresentationType.String, DocumenterSR.PropertyNameOwner));
		// Upper-cased with the invariant culture, e.g. "varchar2" becomes "VARCHAR2"; a null name
		// stays null instead of throwing.
		docModel.AddProperty(new IncludableProperty("DataType", oracleTypeModel.DataType.Name?.ToUpperInvariant(), PresentationType.String, DocumenterSR.PropertyNameDataType));
		// Null when the referenced data type object does not implement IDataTypeModel, which
		// leaves Length, Precision and Scale null.
		IDataTypeModel dataTypeModel = oracleTypeModel.DataType.Object as IDataTypeModel;
		// Exact match that ignores case: "interval day to second" matches, while "INTERVAL YEAR TO
		// MONTH" does not.
		bool isDayToSecondInterval = string.Equals(oracleTypeModel.DataType.Name, "INTERVAL DAY TO SECOND", StringComparison.InvariantCultureIgnoreCase);
		docModel.AddProperty(new IncludableProperty("Length", dataTypeModel?.Length, PresentationType.String, DocumenterSR.PropertyNameLength));
		// For the day-to-second interval the keys stay Precision and Scale, but the labels become
		// day and second, so lookups by key still work; every other data type keeps the default
		// labels.
		docModel.AddProperty(new IncludableProperty("Precision", dataTypeModel?.Precision, PresentationType.String, isDayToSecondInterval ? OracleDocumenterSR.PropertyNameDay : DocumenterSR.PropertyNamePrecision));
		docModel.AddProperty(new IncludableProperty("Scale", dataTypeModel?.Scale, PresentationType.String, isDayToSecondInterval ? OracleDocumenterSR.PropertyNameSecond : DocumenterSR.PropertyNameScale));
		docModel.AddProperty(new IncludableProperty("DataTypeOwner", oracleTypeModel.TypeOwner, PresentationType.String, OracleDocumenterSR.PropertyNameTypeOwner));
		docModel.AddProperty(new IncludableProperty("TypeName", oracleTypeModel.TypeName, PresentationType.String, OracleDocumenterSR.PropertyNameTypeName));
		docModel.AddProperty(new IncludableProperty("TypeModification", oracleTypeModel.TypeModification, PresentationType.String, OracleDocumenterSR.PropertyNameTypeModification));
		if (objectType == DbObjectType.CollectionType)
		{
			// Added only for collection types, matching the entry the template registers for the
			// same kind.
			docModel.AddProperty(new IncludableProperty("ArraySize", oracleTypeModel.ArraySize, PresentationType.String, OracleDocumenterSR.PropertyNameArraySize));
		}
		docModel.AddProperty(new IncludableProperty("Created", oracleTypeModel.CreateDate, PresentationType.String, DocumenterSR.PropertyNameCreated));
		docModel.AddProperty(new IncludableProperty("LastModified", oracleTypeModel.ModifyDate, PresentationType.String, DocumenterSR.PropertyNameLastModified));
		// Permissions are looked up against the object two parent links above the type's parent.
		PermissionDocumenter.AddPermissionsProperty(oracleTypeModel, oracleTypeModel.Parent.Object.Parent.Object, docModel);
		// Attaches the SQL script member from the context's container and connection support and
		// the cached text.
		ModelBuilderUtils.AddSqlScriptProperty(context.Container, context.ConnectionSupport, textCache, oracleTypeModel, docModel);
		return docModel;
	}

	public void BuildDependencies(IDocModel model, IDictionary<DbObjectType, IEnumerable<IDocModel>> models)
	{
		// Only permission links are resolved; the models map is ignored.
		PermissionDocumenter.BuildPermissionDependencies(model);
	}
}
