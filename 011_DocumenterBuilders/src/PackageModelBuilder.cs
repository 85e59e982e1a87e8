/*
 * Turns a package object into a documentation model, and also supplies an empty template model.
 * The populated build copies the package's header fields and collects the body's fields into a
 * nested property set. It then hands routine models to a routine builder, and attaches permissions
 * and finally the SQL script to that same model. The template registers the same keys that the
 * populated build adds directly, such as "Wrapped" or "RoutinesList". Dependency building only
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

internal class PackageModelBuilder : IModelBuilder, IEmptyModelBuilder
{
	/// <summary>
	/// Text cache passed on to the SQL script helper; set once in the constructor and never
	/// reassigned.
	/// </summary>
	private ITextCache textCache;

	public PackageModelBuilder(ITextCache cache)
	{
		textCache = cache;
	}

	/// <summary>
	/// Builds a template in which every package property and member is registered but holds null,
	/// so a layout can be shaped without a real package; only the owner is set, with no id, name or
	/// image.
	/// </summary>
	public IDocModel Build(IDocModel owner)
	{
		DocModel model = new DocModel("Package")
		{
			Owner = owner
		};
		model.AddProperty(new IncludableProperty("Wrapped", null, PresentationType.String, OracleDocumenterSR.PropertyNameWrapped));
		model.AddProperty(new IncludableProperty("Status", null, PresentationType.String, OracleDocumenterSR.PropertyNameStatus));
		model.AddProperty(new IncludableProperty("OwnerName", null, PresentationType.String, DocumenterSR.PropertyNameOwner));
		model.AddProperty(new IncludableProperty("BodyName", null, PresentationType.String, OracleDocumenterSR.PropertyNameBodyName));
		model.AddProperty(new IncludableProperty("Created", null, PresentationType.String, DocumenterSR.PropertyNameCreated));
		model.AddProperty(new IncludableProperty("LastModified", null, PresentationType.String, DocumenterSR.PropertyNameLastModified));
		model.AddMember(new IncludableProperty("PackageBodyProperties", null, PresentationType.List, hasHelp: true, OracleDocumenterSR.MemberNamePackageBodyProperties));
		model.AddMember(new IncludableProperty("RoutinesList", null, PresentationType.List, hasHelp: true, OracleDocumenterSR.MemberNameRoutinesList));
		model.AddMember(new IncludableProperty("Permissions", null, PresentationType.List, hasHelp: true, DocumenterSR.PropertyNamePermissions));
		model.AddMember(new IncludableProperty("SqlScript", null, PresentationType.SqlScript, hasHelp: true, DocumenterSR.PropertyNameSqlScript));
		model.AddMember(new IncludableProperty("DependsOn", null, PresentationType.Collection, hasHelp: true, DocumenterSR.PropertyNameDependsOn));
		model.AddMember(new IncludableProperty("UsedBy", null, PresentationType.Collection, hasHelp: true, DocumenterSR.PropertyNameUsedBy));
		return model;
	}

	public IDocModel Build(IDbObjectModel dbObject, IDocModel owner, BuilderContext context)
	{
		// Throws InvalidCastException if any other kind of object model is passed, so this builder
		// must only be used for packages.
		OraclePackageModel oraclePackageModel = (OraclePackageModel)dbObject;
		DocModel docModel = new DocModel("Package");
		docModel.ImageId = 1022;
		docModel.Id = oraclePackageModel.UID;
		docModel.Name = oraclePackageModel.Name;
		docModel.Owner = owner;
		docModel.AddProperty(new IncludableProperty("Wrapped", oraclePackageModel.IsWrapped, PresentationType.String, OracleDocumenterSR.PropertyNameWrapped));
		docModel.AddProperty(new IncludableProperty("Status", oraclePackageModel.Status, PresentationType.String, OracleDocumenterSR.PropertyNameStatus));
		// The owner model itself, not a name string, is stored as the value; the same object is
		// reused for the body's owner entry below.
		docModel.AddProperty(new IncludableProperty("OwnerName", owner, PresentationType.String, DocumenterSR.PropertyNameOwner));
		// A package without a body gives null here rather than throwing.
		docModel.AddProperty(new IncludableProperty("BodyName", oraclePackageModel.Body?.Name, PresentationType.String, OracleDocumenterSR.PropertyNameBodyName));
		docModel.AddProperty(new IncludableProperty("Created", oraclePackageModel.CreateDate, PresentationType.String, DocumenterSR.PropertyNameCreated));
		docModel.AddProperty(new IncludableProperty("LastModified", oraclePackageModel.ModifyDate, PresentationType.String, DocumenterSR.PropertyNameLastModified));
		// Created even when there is no body, so the PackageBodyProperties member exists but holds
		// an empty list; the five body entries fit within the initial capacity of ten.
		IncludableList<IProperty> bodyProperties = new IncludableList<IProperty>(10);
		if (oraclePackageModel.Body != null)
		{
			// Body entries reuse the package's display labels and are told apart only by their
			// Body-prefixed keys, e.g. "BodyStatus" next to "Status".
			bodyProperties.Add(new IncludableProperty("BodyWrapped", oraclePackageModel.Body.IsWrapped, PresentationType.String, OracleDocumenterSR.PropertyNameWrapped));
			bodyProperties.Add(new IncludableProperty("BodyStatus", oraclePackageModel.Body.Status, PresentationType.String, OracleDocumenterSR.PropertyNameStatus));
			bodyProperties.Add(new IncludableProperty("BodyOwnerName", owner, PresentationType.String, DocumenterSR.PropertyNameOwner));
			bodyProperties.Add(new IncludableProperty("BodyCreated", oraclePackageModel.Body.CreateDate, PresentationType.String, DocumenterSR.PropertyNameCreated));
			bodyProperties.Add(new IncludableProperty("BodyLastModified", oraclePackageModel.Body.ModifyDate, PresentationType.String, DocumenterSR.PropertyNameLastModified));
		}
		docModel.AddMember(new IncludableProperty("PackageBodyProperties", bodyProperties, PresentationType.GenericPropertySet, hasHelp: true, OracleDocumenterSR.MemberNamePackageBodyProperties));
		RoutineDocumentBuilder routineBuilder = new RoutineDocumentBuilder();
		// Passes both the package object and this doc model to the routine builder; the list it
		// returns becomes the RoutinesList member.
		IncludableList<IDocModel> routines = routineBuilder.BuildRoutineModels(oraclePackageModel, docModel);
		docModel.AddMember(new IncludableProperty("RoutinesList", routines, PresentationType.List, hasHelp: true, OracleDocumenterSR.MemberNameRoutinesList));
		// Permissions are looked up against the object two parent links above the package's
		// parent, and the result is added to this model.
		PermissionDocumenter.AddPermissionsProperty(oraclePackageModel, oraclePackageModel.Parent.Object.Parent.Object, docModel);
		// Attaches the SQL script member using the context's container and connection support
		// together with the cached text.
		ModelBuilderUtils.AddSqlScriptProperty(context.Container, context.ConnectionSupport, textCache, oraclePackageModel, docModel);
		return docModel;
	}

	public void BuildDependencies(IDocModel model, IDictionary<DbObjectType, IEnumerable<IDocModel>> models)
	{
		// Only permission links are resolved; the map of other built models is not read here.
		PermissionDocumenter.BuildPermissionDependencies(model);
	}
}
