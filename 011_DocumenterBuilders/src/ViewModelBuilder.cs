/*
 * Produces "View" documentation models. Build(parent) returns a template with null values.
 * Build(modelObj, owner, context) fills it from an OracleViewModel and passes the column, trigger
 * and foreign key lists to their own builders. The new view model is passed to those builders as
 * owner, so their entries belong to the view. Permissions and the SQL script are added last
 * through shared helpers, and BuildDependencies resolves only permission links. GetHtml strips
 * line breaks from the OID and type text before they are stored.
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
    class ViewModelBuilder : IModelBuilder, IEmptyModelBuilder
    {
        #region Fields

        /// <summary>
        /// Set in the constructor and used only when the SQL script member is added in the filled
        /// build.
        /// </summary>
        private ITextCache _textCache;

        #endregion

        #region IEmptyModelBuilder Members

        public ViewModelBuilder(ITextCache textCache)
        {
            _textCache = textCache;
        }

        /// <summary>
        /// Template with the same Html and HtmlList presentation types as the filled build for
        /// Description, DependsOn and UsedBy, but with null values and no Id, Name or image.
        /// </summary>
        public IDocModel Build(IDocModel parent)
        {
            DocModel docModel = new DocModel("View");
            docModel.Owner = parent;
            // Properties
            docModel.AddProperty(new IncludableProperty("Editioning", null, PresentationType.Property, OracleDocumenterSR.PropertyNameEditioning));
            docModel.AddProperty(new IncludableProperty("Status", null, PresentationType.Property, OracleDocumenterSR.PropertyNameStatus));
            docModel.AddProperty(new IncludableProperty("OidText", null, PresentationType.Property, OracleDocumenterSR.PropertyNameOidText));
            docModel.AddProperty(new IncludableProperty("TypeText", null, PresentationType.Property, OracleDocumenterSR.PropertyNameTypeText));
            docModel.AddProperty(new IncludableProperty("ViewType", null, PresentationType.Property, OracleDocumenterSR.PropertyNameViewType));
            docModel.AddProperty(new IncludableProperty("ViewOwner", null, PresentationType.Property, OracleDocumenterSR.PropertyNameViewOwner));
            docModel.AddProperty(new IncludableProperty("Restrictions", null, PresentationType.Property, OracleDocumenterSR.PropertyNameRestrictions));
            docModel.AddProperty(new IncludableProperty("Constraint", null, PresentationType.Property, OracleDocumenterSR.PropertyNameConstraint));
            docModel.AddProperty(new IncludableProperty("Created", null, PresentationType.Property, DocumenterSR.PropertyNameCreated));
            docModel.AddProperty(new IncludableProperty("LastModified", null, PresentationType.Property, DocumenterSR.PropertyNameLastModified));
            // Members
            docModel.AddMember(new IncludableProperty("Description", null, PresentationType.Html, DocumenterSR.PropertyNameDescription));
            docModel.AddMember(new IncludableProperty("Columns", null, PresentationType.GenericPropertySet, true, DocumenterSR.PropertyNameColumns));
            docModel.AddMember(new IncludableProperty("Triggers", null, PresentationType.GenericPropertySet, true, OracleDocumenterSR.PropertyNameTriggers));
            docModel.AddMember(new IncludableProperty("ForeignKeys", null, PresentationType.GenericPropertySet, true, DocumenterSR.PropertyNameForeignKeys));
            docModel.AddMember(new IncludableProperty("Permissions", null, PresentationType.GenericPropertySet, true, DocumenterSR.PropertyNamePermissions));
            docModel.AddMember(new IncludableProperty("SqlScript", null, PresentationType.SqlScript, true, DocumenterSR.PropertyNameSqlScript));
            docModel.AddMember(new IncludableProperty("DependsOn", null, PresentationType.HtmlList, true, DocumenterSR.PropertyNameDependsOn));
            docModel.AddMember(new IncludableProperty("UsedBy", null, PresentationType.HtmlList, true, DocumenterSR.PropertyNameUsedBy));

            return docModel;
        }

        #endregion

        #region IModelBuilder Members

        public IDocModel Build(IDbObjectModel modelObj, IDocModel owner, BuilderContext context)
        {
            // The cast throws InvalidCastException for anything other than an OracleViewModel.
            OracleViewModel model = (OracleViewModel)modelObj;
            // Building model
            DocModel docModel = new DocModel("View");
            docModel.Id = model.UID;
            docModel.Name = model.Name;
            docModel.ImageId = 1019;
            docModel.Owner = owner;
            // Members
            docModel.AddMember(new IncludableProperty("Description", model.Description, PresentationType.Html, DocumenterSR.PropertyNameDescription));
            // Properties
            docModel.AddProperty(new IncludableProperty("Editioning", model.IsEditioning.GetValueOrNotSupported(), PresentationType.Property, OracleDocumenterSR.PropertyNameEditioning));
            docModel.AddProperty(new IncludableProperty("Status", model.Status, PresentationType.Property, OracleDocumenterSR.PropertyNameStatus));
            // OID and type text are cleaned by GetHtml so each fits on one line.
            docModel.AddProperty(new IncludableProperty("OidText", GetHtml(model.OidText), PresentationType.Property, OracleDocumenterSR.PropertyNameOidText));
            docModel.AddProperty(new IncludableProperty("TypeText", GetHtml(model.TypeText), PresentationType.Property, OracleDocumenterSR.PropertyNameTypeText));
            docModel.AddProperty(new IncludableProperty("ViewType", model.ViewType, PresentationType.Property, OracleDocumenterSR.PropertyNameViewType));
            // ViewOwner holds the owner document model, not a string.
            docModel.AddProperty(new IncludableProperty("ViewOwner", owner, PresentationType.Property, OracleDocumenterSR.PropertyNameViewOwner));
            docModel.AddProperty(new IncludableProperty("Restrictions", model.Restrictions, PresentationType.Property, OracleDocumenterSR.PropertyNameRestrictions));
            // A view without a constraint shows an empty string instead of null.
            string constraint = (model.Constraint == null) ? string.Empty : model.Constraint.Name;
            docModel.AddProperty(new IncludableProperty("Constraint", constraint, PresentationType.Property, OracleDocumenterSR.PropertyNameConstraint));
            docModel.AddProperty(new IncludableProperty("Created", model.CreateDate, PresentationType.Property, DocumenterSR.PropertyNameCreated));
            docModel.AddProperty(new IncludableProperty("LastModified", model.ModifyDate, PresentationType.Property, DocumenterSR.PropertyNameLastModified));
            // Members
            ColumnDocumentFactory columnBuilder = new ColumnDocumentFactory();
            // Column names come from OriginalColumnNames, matched by position. If there are more
            // columns than names, the extra columns get empty names.
            docModel.AddMember(new IncludableProperty("Columns", columnBuilder.CreateColumnDocuments(model.OriginalColumnNames, model.Columns, docModel), PresentationType.GenericPropertySet, true, DocumenterSR.PropertyNameColumns));
            DmlTriggerModelBuilder triggerBuilder = new DmlTriggerModelBuilder();
            // Triggers are built by DmlTriggerModelBuilder with this view as their owner.
            docModel.AddMember(new IncludableProperty("Triggers", triggerBuilder.CreateTriggerModels(model.Triggers, docModel), PresentationType.GenericPropertySet, true, OracleDocumenterSR.PropertyNameTriggers));
            ForeignKeyDocBuilder fkBuilder = new ForeignKeyDocBuilder();
            // Only members of type ForeignKey are passed on, so other member kinds are left out of
            // this list.
            docModel.AddMember(new IncludableProperty("ForeignKeys", fkBuilder.BuildForeignKeyDocs(model.Members.GetMembersOfType(DbObjectType.ForeignKey), docModel), PresentationType.GenericPropertySet, true, DocumenterSR.PropertyNameForeignKeys));
            // Permissions
            PermissionDocumenter.AddPermissionsProperty(model, model.Parent.Object.Parent.Object, docModel);
            ModelBuilderUtils.AddSqlScriptProperty(context.Container, context.ConnectionSupport, _textCache, model, docModel);

            return docModel;
        }

        public void BuildDependencies(IDocModel model, IDictionary<DbObjectType, IEnumerable<IDocModel>> childModels)
        {
            // Only permission links are resolved for views. Column, trigger and foreign key
            // entries get no dependency pass here.
            PermissionDocumenter.BuildPermissionDependencies(model);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Null or empty text is returned unchanged. Otherwise every Environment.NewLine sequence
        /// is removed, so on Windows "A\r\nB" becomes "AB". A bare "\n" there is not a match and
        /// stays.
        /// </summary>
        private string GetHtml(string htmlText)
        {
            if (string.IsNullOrEmpty(htmlText)) return htmlText;

            // Remove envs to show oid and type text in the same line
            return htmlText.Replace(Environment.NewLine, "");
        }

        #endregion
    }
}
