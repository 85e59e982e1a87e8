/*
 * Builds "Permission" doc models from Oracle permission models, either for grants on one object or
 * for one principal's own system and object privileges. Which methods work depends on the
 * constructor used. The object constructor sets _model and a target type for
 * GetPermissionsOnObject and the privilege builders, which need _model to be a principal. The
 * reference constructor only sets _reference for GetPermissionsOnReference. BuildDependencies
 * later swaps the owner name stored by Build for the matching user doc model.
 */
using Devart.SytaTor;
using Devart.SytaTor.DbObjectModels.Oracle;
using Devart.SytaTor.Documenter;
using Devart.SytaTor.Oracle;
using System;
using System.Linq;

namespace DocumenterBuilders
{
	internal class PermissionModelBuilder : IModelBuilder
	{
		private IDbObjectModel _model;

		private IDbObjectReference _reference;

		private DbObjectType _referenceType;

		/// <summary>
		/// When no type is given, the target type defaults to the model's own type, unless the
		/// model is null.
		/// </summary>
		public PermissionModelBuilder(IDbObjectModel model, DbObjectType referenceType = null)
		{
			_model = model;
			if (referenceType == null && model != null)
			{
				_referenceType = model.Type;
			}
			else
			{
				_referenceType = referenceType;
			}
		}

		public PermissionModelBuilder(IDbObjectReference reference)
		{
			_reference = reference;
		}

		public IDocModel Build(IDbObjectModel modelParent, IDocModel docParent, BuilderContext context)
		{
			OraclePermissionModel oraclePermissionModel = (OraclePermissionModel)modelParent;
			DocModel docModel = new DocModel("Permission");
			docModel.Owner = docParent;
			docModel.AddProperty((IProperty)new IncludableProperty("Type", oraclePermissionModel.PermissionType, PresentationType.Text, DocumenterSR.PropertyNameType));
			docModel.AddProperty((IProperty)new IncludableProperty("Action", oraclePermissionModel.Action, PresentationType.Text, DocumenterSR.PropertyNameAction));
			// The owner is stored as plain text here, and BuildDependencies relies on this
			// "UserOwner" property.
			docModel.AddProperty((IProperty)new IncludableProperty("UserOwner", oraclePermissionModel.Owner.Name, PresentationType.Text, DocumenterSR.PropertyNameOwner));
			return docModel;
		}

		public void BuildDependencies(IDocModel model, System.Collections.Generic.IDictionary<DbObjectType, System.Collections.Generic.IEnumerable<IDocModel>> dependencies)
		{
			// Looks up the server doc model's "Users" by exact, case-sensitive name. If no user
			// matches, the property keeps its string value.
			IProperty property = model.GetProperty("UserOwner");
			string value = (string)property.Value;
			IDocModel docModel = System.Linq.Enumerable.FirstOrDefault<IDocModel>(((IDocModel)model.GetServer()).GetMemberValue<System.Collections.Generic.IEnumerable<IDocModel>>("Users"), (IDocModel u) => string.Equals(u.Name, value, StringComparison.Ordinal));
			if (docModel != null)
			{
				property.Value = docModel;
			}
		}

		public IncludableList<IDocModel> GetPermissionsOnObject(System.Collections.Generic.IList<IDbObjectModel> models, IDocModel docParent)
		{
			IncludableList<IDocModel> includableList = new IncludableList<IDocModel>(1);
			foreach (OraclePermissionModel model in models)
			{
				// A grant matches when its target resolved to this very object, or when target
				// type, name and parent name all match exactly, which also catches unresolved
				// references.
				if (model.Target.Object == _model || (model.Target.ObjectType == _referenceType && string.Equals(model.Target.Name, _model.Name, StringComparison.Ordinal) && string.Equals(model.Target.Parent.Name, _model.Parent.Name, StringComparison.Ordinal)))
				{
					IDocModel item = Build(model, docParent, null);
					((System.Collections.Generic.List<IDocModel>)includableList).Add(item);
				}
			}
			return includableList;
		}

		public IncludableList<IDocModel> GetPermissionsOnReference(System.Collections.Generic.IList<IDbObjectModel> models, IDocModel docParent)
		{
			IncludableList<IDocModel> includableList = new IncludableList<IDocModel>(1);
			// With the object constructor _reference is null, so this returns an empty list.
			if (_reference != null)
			{
				foreach (OraclePermissionModel model in models)
				{
					if (model.Target.ObjectType == _reference.ObjectType && string.Equals(model.Target.Name, _reference.Name, StringComparison.Ordinal) && string.Equals(model.Target.Parent.Name, _reference.Parent.Name, StringComparison.Ordinal))
					{
						IDocModel item = Build(model, docParent, null);
						((System.Collections.Generic.List<IDocModel>)includableList).Add(item);
					}
				}
			}
			return includableList;
		}

		public IncludableList<DocModel> BuildSystemPrivileges()
		{
			// Both privilege builders cast _model to a principal, so they only work for user or
			// role models.
			System.Collections.Generic.IEnumerable<IDbObjectModel> systemPrivileges = ((OraclePrincipalModel)(object)_model).SystemPrivileges;
			IncludableList<DocModel> includableList = new IncludableList<DocModel>(System.Linq.Enumerable.Count<IDbObjectModel>(systemPrivileges));
			foreach (OraclePermissionModel item in systemPrivileges)
			{
				DocModel docModel = new DocModel("Permission");
				docModel.AddProperty((IProperty)new IncludableProperty("Type", item.PermissionType, PresentationType.Text, DocumenterSR.PropertyNameType));
				docModel.AddProperty((IProperty)new IncludableProperty("Action", item.Action, PresentationType.Text, DocumenterSR.PropertyNameAction));
				docModel.AddProperty((IProperty)new IncludableProperty("AdminOption", item.AdminOption, PresentationType.Text, OracleDocumenterSR.PropertyNameAdminOption));
				((System.Collections.Generic.List<DocModel>)includableList).Add(docModel);
			}
			return includableList;
		}

		public IncludableList<DocModel> BuildObjectPrivileges()
		{
			System.Collections.Generic.IEnumerable<IDbObjectModel> objectPrivileges = ((OraclePrincipalModel)(object)_model).ObjectPrivileges;
			IncludableList<DocModel> includableList = new IncludableList<DocModel>(System.Linq.Enumerable.Count<IDbObjectModel>(objectPrivileges));
			foreach (OraclePermissionModel item in objectPrivileges)
			{
				DocModel docModel = new DocModel("Permission");
				docModel.AddProperty((IProperty)new IncludableProperty("Type", item.PermissionType, PresentationType.Text, DocumenterSR.PropertyNameType));
				docModel.AddProperty((IProperty)new IncludableProperty("Action", item.Action, PresentationType.Text, DocumenterSR.PropertyNameAction));
				// Uses the resolved object's type when available and otherwise the type recorded
				// on the reference.
				docModel.AddProperty((IProperty)new IncludableProperty("TargetType", item.Target.Object?.Type ?? item.Target.ObjectType, PresentationType.Text, DocumenterSR.PropertyObjectType));
				docModel.AddProperty((IProperty)new IncludableProperty("TargetOwner", item.Target.Parent.Name, PresentationType.Text, OracleDocumenterSR.PropertyObjectOwner));
				docModel.AddProperty((IProperty)new IncludableProperty("TargetName", item.Target.Name, PresentationType.Text, DocumenterSR.PropertyObjectName));
				((System.Collections.Generic.List<DocModel>)includableList).Add(docModel);
			}
			((System.Collections.Generic.List<DocModel>)includableList).Sort(CompareTargets);
			return includableList;
		}

		private bool IsValidRefMemberModel(IDbObjectReference reference)
		{
			return reference != null && reference.Object != null && !reference.Object.IsSystem;
		}

		/// <summary>
		/// Names are compared with string.CompareTo, so "DEPT" sorts before "EMP". Only equal names
		/// fall through to comparing the DbObjectType values.
		/// </summary>
		private int CompareTargets(DocModel member, DocModel member2)
		{
			string propertyValue = member.GetPropertyValue<string>("TargetName");
			string propertyValue2 = member2.GetPropertyValue<string>("TargetName");
			int num = propertyValue.CompareTo(propertyValue2);
			if (num == 0)
			{
				DbObjectType propertyValue3 = member.GetPropertyValue<DbObjectType>("TargetType");
				DbObjectType propertyValue4 = member2.GetPropertyValue<DbObjectType>("TargetType");
				num = propertyValue3.CompareTo(propertyValue4);
			}
			return num;
		}
	}
}
