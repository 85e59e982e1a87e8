/*
 * Produces "XmlSchema" documentation models. Build(parent) returns a template with null values.
 * Build(modelObj, owner, context) fills in the flags and schema URL from an OracleXmlSchemaModel.
 * It then adds two script-style members: the schema document text and the object's SQL script.
 * Both go through ModelBuilderUtils with the text cache given at construction. BuildDependencies
 * is empty, so no permission or other links are resolved for XML schemas.
 */
using System.Collections.Generic;
using Devart.SytaTor;
using Devart.SytaTor.DbObjectModels;
using Devart.SytaTor.Documenter;
using Devart.SytaTor.Documenter.ModelBuilder;
using Devart.SytaTor.DbObjectModels.Oracle;
using Devart.SytaTor.Oracle;

namespace DocumenterBuilders
{
    class XmlSchemaModelBuilder : IModelBuilder, IEmptyModelBuilder
    {
        #region Fields

        /// <summary>
        /// Shared by both script members in the filled build.
        /// </summary>
        private ITextCache _textCache;

        #endregion

        #region ctor

        public XmlSchemaModelBuilder(ITextCache textCache)
        {
            _textCache = textCache;
        }

        #endregion

        #region IEmptyModelBuilder Members

        /// <summary>
        /// Lists the same property and member keys as the filled build but with null values, and
        /// without Id, Name or image.
        /// </summary>
        public IDocModel Build(IDocModel parent)
        {
            // The "XmlSchema" type name must match the one used in the filled build so both
            // produce the same kind of model.
            DocModel docModel = new DocModel("XmlSchema");
            docModel.Owner = parent;
            // Properties
            docModel.AddProperty(new IncludableProperty("Local", null, PresentationType.Property, OracleDocumenterSR.PropertyNameLocal));
            docModel.AddProperty(new IncludableProperty("SchemaUrl", null, PresentationType.Property, OracleDocumenterSR.PropertyNameSchemaUrl));
            docModel.AddProperty(new IncludableProperty("Gentypes", null, PresentationType.Property, OracleDocumenterSR.PropertyNameGentypes));
            docModel.AddProperty(new IncludableProperty("Genbean", null, PresentationType.Property, OracleDocumenterSR.PropertyNameGenbean));
            docModel.AddProperty(new IncludableProperty("Gentables", null, PresentationType.Property, OracleDocumenterSR.PropertyNameGentables));
            docModel.AddProperty(new IncludableProperty("Force", null, PresentationType.Property, OracleDocumenterSR.PropertyNameForce));
            // Members
            docModel.AddMember(new IncludableProperty("XmlSchemaDocument", null, PresentationType.SqlScript, true, OracleDocumenterSR.PropertyNameXmlSchemaDocument));
            docModel.AddMember(new IncludableProperty("SqlScript", null, PresentationType.SqlScript, true, DocumenterSR.PropertyNameSqlScript));

            return docModel;
        }

        #endregion

        #region IModelBuilder Members

        public IDocModel Build(IDbObjectModel modelObj, IDocModel owner, BuilderContext context)
        {
            // The cast throws InvalidCastException for any model other than OracleXmlSchemaModel.
            OracleXmlSchemaModel model = (OracleXmlSchemaModel)modelObj;
            // Building model
            DocModel docModel = new DocModel("XmlSchema");
            docModel.Id = model.UID;
            docModel.ImageId = 1036;
            docModel.Name = model.Name;
            docModel.Owner = owner;
            // Properties
            docModel.AddProperty(new IncludableProperty("Local", model.IsLocal, PresentationType.Property, OracleDocumenterSR.PropertyNameLocal));
            docModel.AddProperty(new IncludableProperty("SchemaUrl", model.SchemaUrl, PresentationType.Property, OracleDocumenterSR.PropertyNameSchemaUrl));
            docModel.AddProperty(new IncludableProperty("Gentypes", model.IsGentypes, PresentationType.Property, OracleDocumenterSR.PropertyNameGentypes));
            docModel.AddProperty(new IncludableProperty("Genbean", model.IsGenbean, PresentationType.Property, OracleDocumenterSR.PropertyNameGenbean));
            docModel.AddProperty(new IncludableProperty("Gentables", model.IsGentables, PresentationType.Property, OracleDocumenterSR.PropertyNameGentables));
            docModel.AddProperty(new IncludableProperty("Force", model.IsForce, PresentationType.Property, OracleDocumenterSR.PropertyNameForce));
            // Members
            ModelBuilderUtils.AddSqlScriptProperty(_textCache, docModel, model.Document, "XmlSchemaDocument", OracleDocumenterSR.PropertyNameXmlSchemaDocument);
            // The general overload then adds the object's own SQL script as the "SqlScript" member
            // declared in the template.
            ModelBuilderUtils.AddSqlScriptProperty(context.Container, context.ConnectionSupport, _textCache, model, docModel);

            return docModel;
        }

        /// <summary>
        /// Left empty, so XML schema models keep only the members set in Build.
        /// </summary>
        public void BuildDependencies(IDocModel model, IDictionary<DbObjectType, IEnumerable<IDocModel>> childModels)
        {
        }

        #endregion
    }
}
