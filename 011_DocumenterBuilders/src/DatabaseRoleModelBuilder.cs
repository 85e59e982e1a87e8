/*
 * Turns an Oracle role into a documentation model named "Role" that holds its authentication, its
 * password requirement, its system and object privilege lists and its SQL script. The owner-only
 * Build lays out the same entries with null values and sets no id or name. The full Build fills
 * those entries from an OracleRoleModel, a PermissionModelBuilder and the text cache. Entry keys
 * and captions are written out in both methods, so a renamed or added entry has to change in both.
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
	/// Builds the "Role" documentation entry of an Oracle role: its authentication, its system and
	/// object privileges, and the SQL script.
	/// </summary>
	internal class DatabaseRoleModelBuilder : IModelBuilder, IEmptyModelBuilder
	{
		/// <summary>
		/// Handed on to ModelBuilderUtils.AddSqlScriptProperty when a role is built; the
		/// constructor stores it as given.
		/// </summary>
		private readonly ITextCache textCache;

		public DatabaseRoleModelBuilder(ITextCache textCache)
		{
			this.textCache = textCache;
		}

		public IDocModel Build(IDocModel owner)
		{
			// No Id, Name, ImageId or content is set, only each entry's key, presentation type and
			// caption, each with a null value.
			DocModel model = new DocModel("Role");
			model.Owner = owner;
			model.AddProperty(new IncludableProperty("Authentication", null, PresentationType.Text, OracleDocumenterSR.PropertyNameAuthentication));
			model.AddProperty(new IncludableProperty("PasswordRequired", null, PresentationType.Text, OracleDocumenterSR.PropertyNamePasswordRequired));
			model.AddMember(new IncludableProperty("SystemLevelPermissions", null, PresentationType.StringList, true, OracleDocumenterSR.PropertyNameSystemLevelPermissions));
			model.AddMember(new IncludableProperty("ObjectLevelPermissions", null, PresentationType.StringList, true, DocumenterSR.PropertyNameObjectLevelPermissions));
			model.AddMember(new IncludableProperty("SqlScript", null, PresentationType.SqlScript, true, DocumenterSR.PropertyNameSqlScript));
			return model;
		}

		/// <summary>
		/// dbObject must be an OracleRoleModel.
		/// </summary>
		public IDocModel Build(IDbObjectModel dbObject, IDocModel owner, BuilderContext context)
		{
			// Any other model type makes this cast throw InvalidCastException before a model
			// exists.
			OracleRoleModel role = (OracleRoleModel)dbObject;
			DocModel model = new DocModel("Role");
			model.Id = role.UID;
			model.Name = role.Name;
			model.ImageId = 1401;
			model.Owner = owner;
			model.AddProperty(new IncludableProperty("Authentication", role.Authentication, PresentationType.Text, OracleDocumenterSR.PropertyNameAuthentication));
			model.AddProperty(new IncludableProperty("PasswordRequired", role.PasswordRequired, PresentationType.Text, OracleDocumenterSR.PropertyNamePasswordRequired));
			// One builder serves both privilege lists; its second argument is passed as null.
			PermissionModelBuilder permissions = new PermissionModelBuilder(role, null);
			model.AddMember(new IncludableProperty("SystemLevelPermissions", permissions.BuildSystemPrivileges(), PresentationType.StringList, true, OracleDocumenterSR.PropertyNameSystemLevelPermissions));
			model.AddMember(new IncludableProperty("ObjectLevelPermissions", permissions.BuildObjectPrivileges(), PresentationType.StringList, true, DocumenterSR.PropertyNameObjectLevelPermissions));
			// Stands in for the explicit SqlScript entry of the empty Build and runs after both
			// privilege lists, reading the container and connection support from the context.
			ModelBuilderUtils.AddSqlScriptProperty(context.Container, context.ConnectionSupport, textCache, dbObject, model);
			return model;
		}

		public void BuildDependencies(IDocModel model, IDictionary<DbObjectType, IEnumerable<IDocModel>> models)
		{
		}
	}
}
