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
/// Builds report entries for Oracle packages, including a nested block for the package body and the
/// list of its routines.
/// </summary>
internal class PackageModelBuilder : IModelBuilder, IEmptyModelBuilder
{
	private ITextCache textCache;

	public PackageModelBuilder(ITextCache cache)
	{
		textCache = cache;
	}

	/// <summary>
	/// Template entry; the property and member order matches the filled entry below.
	/// </summary>
	public IDocModel Build(IDocModel owner)
	{
		DocModel model = new DocModel("Package")
		{
			Owner = owner
		};
		model.AddProperty(new IncludableProperty("Wrapped", null, (PresentationType)1, OracleDocumenterSR.PropertyNameWrapped));
		model.AddProperty(new IncludableProperty("Status", null, (PresentationType)1, OracleDocumenterSR.PropertyNameStatus));
		model.AddProperty(new IncludableProperty("OwnerName", null, (PresentationType)1, DocumenterSR.PropertyNameOwner));
		model.AddProperty(new IncludableProperty("BodyName", null, (PresentationType)1, OracleDocumenterSR.PropertyNameBodyName));
		model.AddProperty(new IncludableProperty("Created", null, (PresentationType)1, DocumenterSR.PropertyNameCreated));
		model.AddProperty(new IncludableProperty("LastModified", null, (PresentationType)1, DocumenterSR.PropertyNameLastModified));
		// The template lists body properties with presentation 3 while the filled entry uses 2.
		model.AddMember(new IncludableProperty("PackageBodyProperties", (object?)null, (PresentationType)3, hasHelp: true, OracleDocumenterSR.MemberNamePackageBodyProperties));
		model.AddMember(new IncludableProperty("RoutinesList", (object?)null, (PresentationType)3, hasHelp: true, OracleDocumenterSR.MemberNameRoutinesList));
		model.AddMember(new IncludableProperty("Permissions", (object?)null, (PresentationType)3, hasHelp: true, DocumenterSR.PropertyNamePermissions));
		model.AddMember(new IncludableProperty("SqlScript", (object?)null, (PresentationType)8, hasHelp: true, DocumenterSR.PropertyNameSqlScript));
		model.AddMember(new IncludableProperty("DependsOn", (object?)null, (PresentationType)6, hasHelp: true, DocumenterSR.PropertyNameDependsOn));
		model.AddMember(new IncludableProperty("UsedBy", (object?)null, (PresentationType)6, hasHelp: true, DocumenterSR.PropertyNameUsedBy));
		return model;
	}

	public IDocModel Build(IDbObjectModel dbObject, IDocModel owner, BuilderContext context)
	{
		OraclePackageModel oraclePackageModel = (OraclePackageModel)(object)dbObject;
		DocModel docModel = new DocModel("Package");
		docModel.ImageId = 1022;
		docModel.Id = ((DbObjectModel)oraclePackageModel).UID;
		docModel.Name = ((DbObjectModel)oraclePackageModel).Name;
		docModel.Owner = owner;
		docModel.AddProperty(new IncludableProperty("Wrapped", oraclePackageModel.IsWrapped, (PresentationType)1, OracleDocumenterSR.PropertyNameWrapped));
		docModel.AddProperty(new IncludableProperty("Status", oraclePackageModel.Status, (PresentationType)1, OracleDocumenterSR.PropertyNameStatus));
		docModel.AddProperty(new IncludableProperty("OwnerName", owner, (PresentationType)1, DocumenterSR.PropertyNameOwner));
		// A package without a body gets a null body name and an empty body property list rather
		// than an error.
		docModel.AddProperty(new IncludableProperty("BodyName", oraclePackageModel.Body?.Name, (PresentationType)1, OracleDocumenterSR.PropertyNameBodyName));
		docModel.AddProperty(new IncludableProperty("Created", oraclePackageModel.CreateDate, (PresentationType)1, DocumenterSR.PropertyNameCreated));
		docModel.AddProperty(new IncludableProperty("LastModified", oraclePackageModel.ModifyDate, (PresentationType)1, DocumenterSR.PropertyNameLastModified));
		// Capacity 10 is only an initial size; five items are added at most.
		IncludableList<IProperty> bodyProperties = new IncludableList<IProperty>(10);
		// Body properties use distinct names prefixed with Body so they do not clash with the
		// package's own properties in the same entry.
		if (oraclePackageModel.Body != null)
		{
			((List<IProperty>)(object)bodyProperties).Add((IProperty)new IncludableProperty("BodyWrapped", oraclePackageModel.Body.IsWrapped, (PresentationType)1, OracleDocumenterSR.PropertyNameWrapped));
			((List<IProperty>)(object)bodyProperties).Add((IProperty)new IncludableProperty("BodyStatus", oraclePackageModel.Body.Status, (PresentationType)1, OracleDocumenterSR.PropertyNameStatus));
			((List<IProperty>)(object)bodyProperties).Add((IProperty)new IncludableProperty("BodyOwnerName", owner, (PresentationType)1, DocumenterSR.PropertyNameOwner));
			((List<IProperty>)(object)bodyProperties).Add((IProperty)new IncludableProperty("BodyCreated", oraclePackageModel.Body.CreateDate, (PresentationType)1, DocumenterSR.PropertyNameCreated));
			((List<IProperty>)(object)bodyProperties).Add((IProperty)new IncludableProperty("BodyLastModified", oraclePackageModel.Body.ModifyDate, (PresentationType)1, DocumenterSR.PropertyNameLastModified));
		}
		docModel.AddMember(new IncludableProperty("PackageBodyProperties", bodyProperties, (PresentationType)2, hasHelp: true, OracleDocumenterSR.MemberNamePackageBodyProperties));
		RoutineDocumentBuilder routineBuilder = new RoutineDocumentBuilder();
		// Routine entries are built with this package entry as their owner, so it must be set up
		// first.
		IncludableList<IDocModel> routines = routineBuilder.BuildRoutineModels(oraclePackageModel, docModel);
		docModel.AddMember(new IncludableProperty("RoutinesList", routines, (PresentationType)3, hasHelp: true, OracleDocumenterSR.MemberNameRoutinesList));
		// Permissions are gathered from two levels above the package's parent; a missing level
		// throws.
		PermissionDocumenter.AddPermissionsProperty(oraclePackageModel, ((DbObjectModel)oraclePackageModel).Parent.Object.Parent.Object, docModel);
		ModelBuilderUtils.AddSqlScriptProperty(context.Container, context.ConnectionSupport, textCache, (IDbObjectModel)(object)oraclePackageModel, docModel);
		return docModel;
	}

	public void BuildDependencies(IDocModel model, IDictionary<DbObjectType, IEnumerable<IDocModel>> models)
	{
		PermissionDocumenter.BuildPermissionDependencies(model);
	}
}
