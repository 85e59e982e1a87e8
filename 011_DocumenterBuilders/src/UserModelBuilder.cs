/*
 * Builds the documentation entry for an Oracle user, then replaces its role references with role
 * documentation models where they exist. Both Build overloads produce a model typed "User" with
 * the same property and member keys. The template leaves every value null, while the populated one
 * reads values from the user, takes both privilege lists from PermissionModelBuilder and adds the
 * SQL script through ModelBuilderUtils. BuildDependencies relies on the populated form, because it
 * iterates the UserMembers value as a sequence of object references.
 */
using System.Collections.Generic;
namespace DocumenterBuilders
{
	using Devart.SytaTor;
	using Devart.SytaTor.DbObjectModels;
	using Devart.SytaTor.DbObjectModels.Oracle;
	using Devart.SytaTor.Documenter;
	using Devart.SytaTor.Documenter.ModelBuilder;
	using Devart.SytaTor.Oracle;
	using System.Collections.Generic;
	using System.Linq;

	internal class UserModelBuilder : IModelBuilder, IEmptyModelBuilder
	{
		/// <summary>
		/// Read only when the populated Build adds the SQL script.
		/// </summary>
		private Devart.SytaTor.ITextCache textCache;

		public UserModelBuilder(ITextCache textCache)
		{
			this.textCache = textCache;
		}

		public IDocModel Build(IDocModel owner)
		{
			DocModel model = new DocModel("User");
			model.Owner = owner;
			model.AddProperty(new IncludableProperty("AccountLocked", null, PresentationType.Text, OracleDocumenterSR.PropertyNameAccountLocked));
			model.AddProperty(new IncludableProperty("AccountStatus", null, PresentationType.Text, OracleDocumenterSR.PropertyNameAccountStatus));
			model.AddProperty(new IncludableProperty("Authentication", null, PresentationType.Text, OracleDocumenterSR.PropertyNameAuthentication));
			model.AddProperty(new IncludableProperty("Created", null, PresentationType.Text, DocumenterSR.PropertyNameCreated));
			model.AddProperty(new IncludableProperty("DefaultTablespace", null, PresentationType.Text, OracleDocumenterSR.PropertyNameDefaultTablespace));
			model.AddProperty(new IncludableProperty("ExternalName", null, PresentationType.Text, OracleDocumenterSR.PropertyNameExternalName));
			model.AddProperty(new IncludableProperty("OwnerName", null, PresentationType.Text, DocumenterSR.PropertyNameOwner));
			model.AddProperty(new IncludableProperty("PasswordExpired", null, PresentationType.Text, OracleDocumenterSR.PropertyNamePasswordExpired));
			model.AddProperty(new IncludableProperty("Profile", null, PresentationType.Text, OracleDocumenterSR.PropertyNameProfile));
			model.AddProperty(new IncludableProperty("TemporaryTablespace", null, PresentationType.Text, OracleDocumenterSR.PropertyNameTemporaryTablespace));
			model.AddMember(new IncludableProperty("SystemLevelPermissions", null, PresentationType.StringList, OracleDocumenterSR.PropertyNameSystemLevelPermissions));
			model.AddMember(new IncludableProperty("ObjectLevelPermissions", null, PresentationType.StringList, true, DocumenterSR.PropertyNameObjectLevelPermissions));
			model.AddMember(new IncludableProperty("UserMembers", null, PresentationType.IdReferenceList, true, OracleDocumenterSR.MemberNameMembers));
			model.AddMember(new IncludableProperty("SqlScript", null, PresentationType.SqlScript, true, DocumenterSR.PropertyNameSqlScript));
			return model;
		}

		public IDocModel Build(IDbObjectModel dbObject, IDocModel owner, BuilderContext context)
		{
			// Direct cast: any model other than OracleUserModel throws InvalidCastException.
			Devart.SytaTor.DbObjectModels.Oracle.OracleUserModel user = (Devart.SytaTor.DbObjectModels.Oracle.OracleUserModel)dbObject;
			DocModel model = new DocModel("User");
			model.Id = user.UID;
			model.ImageId = 1400;
			model.Name = user.Name;
			model.Owner = owner;
			model.AddProperty(new IncludableProperty("AccountLocked", user.IsAccountLocked, PresentationType.Text, OracleDocumenterSR.PropertyNameAccountLocked));
			// AccountStatus, DefaultTablespace, ExternalName, Profile and TemporaryTablespace pass
			// through GetValueOrNotAvailable before being stored. AccountLocked, Authentication,
			// Created and PasswordExpired are stored as they come.
			model.AddProperty(new IncludableProperty("AccountStatus", user.AccountStatus.GetValueOrNotAvailable(), PresentationType.Text, OracleDocumenterSR.PropertyNameAccountStatus));
			model.AddProperty(new IncludableProperty("Authentication", user.Authentication, PresentationType.Text, OracleDocumenterSR.PropertyNameAuthentication));
			model.AddProperty(new IncludableProperty("Created", user.Created, PresentationType.Text, DocumenterSR.PropertyNameCreated));
			model.AddProperty(new IncludableProperty("DefaultTablespace", user.DefaultTablespace.GetValueOrNotAvailable(), PresentationType.Text, OracleDocumenterSR.PropertyNameDefaultTablespace));
			model.AddProperty(new IncludableProperty("ExternalName", user.ExternalName.GetValueOrNotAvailable(), PresentationType.Text, OracleDocumenterSR.PropertyNameExternalName));
			// As for triggers, OwnerName holds the owner model rather than a name.
			model.AddProperty(new IncludableProperty("OwnerName", owner, PresentationType.Text, DocumenterSR.PropertyNameOwner));
			model.AddProperty(new IncludableProperty("PasswordExpired", user.IsPasswordExpired, PresentationType.Text, OracleDocumenterSR.PropertyNamePasswordExpired));
			model.AddProperty(new IncludableProperty("Profile", user.Profile.GetValueOrNotAvailable(), PresentationType.Text, OracleDocumenterSR.PropertyNameProfile));
			model.AddProperty(new IncludableProperty("TemporaryTablespace", user.TemporaryTablespace.GetValueOrNotAvailable(), PresentationType.Text, OracleDocumenterSR.PropertyNameTemporaryTablespace));
			// One PermissionModelBuilder supplies both privilege lists; its second constructor
			// argument is null here.
			PermissionModelBuilder permissions = new PermissionModelBuilder(user, null);
			model.AddMember(new IncludableProperty("SystemLevelPermissions", permissions.BuildSystemPrivileges(), PresentationType.StringList, true, OracleDocumenterSR.PropertyNameSystemLevelPermissions));
			model.AddMember(new IncludableProperty("ObjectLevelPermissions", permissions.BuildObjectPrivileges(), PresentationType.StringList, true, DocumenterSR.PropertyNameObjectLevelPermissions));
			// UserMembers starts out as the user's raw role references; BuildDependencies later
			// swaps them for a mixed list.
			model.AddMember(new IncludableProperty("UserMembers", user.Roles, PresentationType.IdReferenceList, OracleDocumenterSR.MemberNameMembers));
			ModelBuilderUtils.AddSqlScriptProperty(context.Container, context.ConnectionSupport, textCache, dbObject, model);
			return model;
		}

		public void BuildDependencies(IDocModel model, IDictionary <Devart.SytaTor.DbObjectType,IEnumerable <IDocModel>> objectsByType)
		{
			// Resolves each role reference by name. When no DatabaseRole entry exists, TryGetValue
			// leaves roles null and every reference stays a plain name, where the trigger lookups
			// would throw instead.
			IProperty property = model.GetMember("UserMembers");
			System.Collections.Generic.IEnumerable<Devart.SytaTor.Documenter.IDocModel> roles;
			objectsByType.TryGetValue(Devart.SytaTor.DbObjectType.DatabaseRole, out roles);
			System.Collections.Generic.List<object> members = new System.Collections.Generic.List<object>();
			// The value must be a sequence of IDbObjectReference. A template model with its null
			// value fails at this foreach, and so does a second call, because the List<object>
			// stored below is not such a sequence.
			foreach (Devart.SytaTor.IDbObjectReference reference in (System.Collections.Generic.IEnumerable<Devart.SytaTor.IDbObjectReference>)property.Value)
			{
				// The first role model whose name is ordinally equal wins. Each reference scans
				// the whole role list, so the cost grows with references times roles.
				Devart.SytaTor.Documenter.IDocModel role = roles != null ? System.Linq.Enumerable.FirstOrDefault<Devart.SytaTor.Documenter.IDocModel>(roles, (Devart.SytaTor.Documenter.IDocModel candidate) => candidate.Name == reference.Name) : null;
				if (role != null)
				{
					members.Add(role);
				}
				else
				{
					// Unmatched references keep their name, so the list mixes models and strings
					// in the original order. For example, references CONNECT and APP_ROLE with
					// only APP_ROLE documented give [APP_ROLE model, "CONNECT"].
					members.Add(reference.Name);
				}
			}

			property.Value = members;
		}
	}
}
