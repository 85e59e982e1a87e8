/*
 * Turns a synonym object into a documentation model that describes what the synonym points to, and
 * also supplies an empty template with matching keys. The target's type, name and owner are read
 * from the synonym's base object, and each becomes null when no base object is resolved. The
 * package and type builders in this document gather permissions for the object itself. This
 * builder instead takes the permission list two parent links up and keeps the grants on the
 * referenced base object. Dependency building only wires up permissions.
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

internal class SynonymModelBuilder : IModelBuilder, IEmptyModelBuilder
{
	/// <summary>
	/// Text cache passed on to the SQL script helper; set once in the constructor.
	/// </summary>
	private ITextCache textCache;

	public SynonymModelBuilder(ITextCache cache)
	{
		textCache = cache;
	}

	/// <summary>
	/// Template with every synonym property and member registered but holding null; only the owner
	/// is set.
	/// </summary>
	public IDocModel Build(IDocModel owner)
	{
		DocModel model = new DocModel("Synonym")
		{
			Owner = owner
		};
		model.AddProperty(new IncludableProperty("OwnerName", null, PresentationType.String, DocumenterSR.PropertyNameOwner));
		model.AddProperty(new IncludableProperty("Type", null, PresentationType.String, DocumenterSR.PropertyNameType));
		model.AddProperty(new IncludableProperty("DbLink", null, PresentationType.String, OracleDocumenterSR.PropertyNameDbLink));
		model.AddProperty(new IncludableProperty("ObjectName", null, PresentationType.String, OracleDocumenterSR.PropertyNameObjectName));
		model.AddProperty(new IncludableProperty("ObjectOwner", null, PresentationType.String, OracleDocumenterSR.PropertyNameObjectOwner));
		model.AddProperty(new IncludableProperty("Status", null, PresentationType.String, OracleDocumenterSR.PropertyNameStatus));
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
		// Throws InvalidCastException for any model that is not a synonym.
		OracleSynonymModel oracleSynonymModel = (OracleSynonymModel)dbObject;
		DocModel docModel = new DocModel("Synonym");
		docModel.Id = oracleSynonymModel.UID;
		docModel.ImageId = 1033;
		docModel.Name = oracleSynonymModel.Name;
		docModel.Owner = owner;
		// Stores the owner model itself as the value, not its name.
		docModel.AddProperty(new IncludableProperty("OwnerName", owner, PresentationType.String, DocumenterSR.PropertyNameOwner));
		// With no base object, Type, ObjectName and ObjectOwner all hold null instead of throwing;
		// ObjectOwner is taken from the base object's parent name.
		docModel.AddProperty(new IncludableProperty("Type", oracleSynonymModel.BaseObject?.ObjectType, PresentationType.String, DocumenterSR.PropertyNameType));
		docModel.AddProperty(new IncludableProperty("DbLink", oracleSynonymModel.DbLink, PresentationType.String, OracleDocumenterSR.PropertyNameDbLink));
		docModel.AddProperty(new IncludableProperty("ObjectName", oracleSynonymModel.BaseObject?.Name, PresentationType.String, OracleDocumenterSR.PropertyNameObjectName));
		docModel.AddProperty(new IncludableProperty("ObjectOwner", oracleSynonymModel.BaseObject?.Parent.Name, PresentationType.String, OracleDocumenterSR.PropertyNameObjectOwner));
		docModel.AddProperty(new IncludableProperty("Status", oracleSynonymModel.Status, PresentationType.String, OracleDocumenterSR.PropertyNameStatus));
		docModel.AddProperty(new IncludableProperty("Created", oracleSynonymModel.CreateDate, PresentationType.String, DocumenterSR.PropertyNameCreated));
		docModel.AddProperty(new IncludableProperty("LastModified", oracleSynonymModel.ModifyDate, PresentationType.String, DocumenterSR.PropertyNameLastModified));
		// Built around the base object, which may be null, so the permissions listed are those on
		// the target rather than on the synonym.
		PermissionModelBuilder permissionModelBuilder = new PermissionModelBuilder(oracleSynonymModel.BaseObject);
		// Collects every Permission member of the object two parent links above the synonym's
		// parent; the builder then picks the ones on its reference.
		IList<IDbObjectModel> membersOfType = oracleSynonymModel.Parent.Object.Parent.Object.Members.GetMembersOfType(DbObjectType.Permission);
		// The filtered result becomes the Permissions member, and this doc model is passed along
		// with the candidate list.
		docModel.AddMember(new IncludableProperty("Permissions", permissionModelBuilder.GetPermissionsOnReference(membersOfType, docModel), PresentationType.List, hasHelp: true, DocumenterSR.PropertyNamePermissions));
		// Attaches the SQL script member from the context's container and connection support and
		// the cached text.
		ModelBuilderUtils.AddSqlScriptProperty(context.Container, context.ConnectionSupport, textCache, oracleSynonymModel, docModel);
		return docModel;
	}

	public void BuildDependencies(IDocModel model, IDictionary<DbObjectType, IEnumerable<IDocModel>> models)
	{
		// Only permission links are resolved; the models map is ignored.
		PermissionDocumenter.BuildPermissionDependencies(model);
	}
}
