/*
 * Produces "ObjectType" documentation models in two ways. Build(parent) gives a template with null
 * values. Build(modelObj, owner, context) fills property values from an OracleObjectTypeModel and
 * builds a nested collection for the type body. It also adds permissions and the SQL script
 * through shared helpers. The text cache given at construction is used only by the filled build,
 * for the script text. BuildDependencies hands off to PermissionDocumenter.
 */
using System;
using System.Collections.Generic;
using Devart.SytaTor;
using Devart.SytaTor.DbObjectModels;
using Devart.SytaTor.Documenter;
using Devart.SytaTor.Documenter.ModelBuilder;
using Devart.SytaTor.DbObjectModels.Oracle;
using Devart.SytaTor.Oracle;

namespace DocumenterBuilders
{
    class ObjectTypeModelBuilder : IModelBuilder, IEmptyModelBuilder
    {
        #region Fields

        /// <summary>
        /// Set once in the constructor and passed to ModelBuilderUtils when the SQL script member
        /// is added.
        /// </summary>
        private ITextCache _textCache;

        #endregion

        #region IEmptyModelBuilder Members

        public ObjectTypeModelBuilder(ITextCache textCache)
        {
            _textCache = textCache;
        }

        /// <summary>
        /// Declares the property and member keys with null values and no Id, Name or image. This
        /// gives an empty model of this kind under the given parent.
        /// </summary>
        public IDocModel Build(IDocModel parent)
        {
            DocModel docModel = new DocModel("ObjectType");
            docModel.Owner = parent;
            // Properties
            docModel.AddProperty(new IncludableProperty("Wrapped", null, PresentationType.Property, OracleDocumenterSR.PropertyNameWrapped));
            docModel.AddProperty(new IncludableProperty("Status", null, PresentationType.Property, OracleDocumenterSR.PropertyNameStatus));
            docModel.AddProperty(new IncludableProperty("OwnerName", null, PresentationType.Property, DocumenterSR.PropertyNameOwner));
            docModel.AddProperty(new IncludableProperty("BodyName", null, PresentationType.Property, OracleDocumenterSR.PropertyNameBodyName));
            docModel.AddProperty(new IncludableProperty("Created", null, PresentationType.Property, DocumenterSR.PropertyNameCreated));
            docModel.AddProperty(new IncludableProperty("LastModified", null, PresentationType.Property, DocumenterSR.PropertyNameLastModified));
            // Members
            docModel.AddMember(new IncludableProperty("ObjectTypeBodyProperties", null, PresentationType.GenericPropertySet, true, OracleDocumenterSR.MemberNameObjectTypeBodyProperties));
            docModel.AddMember(new IncludableProperty("Permissions", null, PresentationType.GenericPropertySet, true, DocumenterSR.PropertyNamePermissions));
            docModel.AddMember(new IncludableProperty("SqlScript", null, PresentationType.SqlScript, true, DocumenterSR.PropertyNameSqlScript));
            docModel.AddMember(new IncludableProperty("DependsOn", null, PresentationType.List, true, DocumenterSR.PropertyNameDependsOn));
            docModel.AddMember(new IncludableProperty("UsedBy", null, PresentationType.List, true, DocumenterSR.PropertyNameUsedBy));

            return docModel;
        }

        #endregion

        #region IModelBuilder Members

        public IDocModel Build(IDbObjectModel modelObj, IDocModel owner, BuilderContext context)
        {
            // The cast throws InvalidCastException if the builder receives a model of another
            // type.
            OracleObjectTypeModel model = (OracleObjectTypeModel)modelObj;
            // Building model
            DocModel docModel = new DocModel("ObjectType");
            docModel.Id = model.UID;
            docModel.ImageId = 1030;
            docModel.Name = model.Name;
            docModel.Owner = owner;
            // Properties
            docModel.AddProperty(new IncludableProperty("Wrapped", model.IsWrapped, PresentationType.Property, OracleDocumenterSR.PropertyNameWrapped));
            docModel.AddProperty(new IncludableProperty("Status", model.Status, PresentationType.Property, OracleDocumenterSR.PropertyNameStatus));
            // Stores the owner document model itself, not a name string.
            docModel.AddProperty(new IncludableProperty("OwnerName", owner, PresentationType.Property, DocumenterSR.PropertyNameOwner));
            // A type without a body gets null here instead of a name.
            docModel.AddProperty(new IncludableProperty("BodyName", (model.Body == null) ? null : model.Body.Name, PresentationType.Property, OracleDocumenterSR.PropertyNameBodyName));
            docModel.AddProperty(new IncludableProperty("Created", model.CreateDate, PresentationType.Property, DocumenterSR.PropertyNameCreated));
            docModel.AddProperty(new IncludableProperty("LastModified", model.ModifyDate, PresentationType.Property, DocumenterSR.PropertyNameLastModified));
            // Members
            IncludableList<IProperty> bodyProperties = new IncludableList<IProperty>(10);
            if (model.Body != null)
            {
                bodyProperties.Add(new IncludableProperty("BodyWrapped", model.Body.IsWrapped, PresentationType.Property, OracleDocumenterSR.PropertyNameWrapped));
                bodyProperties.Add(new IncludableProperty("BodyStatus", model.Body.Status, PresentationType.Property, OracleDocumenterSR.PropertyNameStatus));
                // The body has no owner of its own in this model, so it reuses the type's owner.
                bodyProperties.Add(new IncludableProperty("BodyOwnerName", owner, PresentationType.Property, DocumenterSR.PropertyNameOwner));
                bodyProperties.Add(new IncludableProperty("BodyCreated", model.Body.CreateDate, PresentationType.Property, DocumenterSR.PropertyNameCreated));
                bodyProperties.Add(new IncludableProperty("BodyLastModified", model.Body.ModifyDate, PresentationType.Property, DocumenterSR.PropertyNameLastModified));
            }
            docModel.AddMember(new IncludableProperty("ObjectTypeBodyProperties", bodyProperties, PresentationType.Collection, true, OracleDocumenterSR.MemberNameObjectTypeBodyProperties));
            // Permissions
            PermissionDocumenter.AddPermissionsProperty(model, model.Parent.Object.Parent.Object, docModel);
            // Added last, after the properties and body collection, using the context's container
            // and connection support with the cached text.
            ModelBuilderUtils.AddSqlScriptProperty(context.Container, context.ConnectionSupport, _textCache, model, docModel);

            return docModel;
        }

        public void BuildDependencies(IDocModel model, IDictionary<DbObjectType, IEnumerable<IDocModel>> childModels)
        {
            // Only permission links are resolved for object types. The child models are not looked
            // at.
            PermissionDocumenter.BuildPermissionDependencies(model);
        }

        #endregion
    }
}
