/*
 * Builds a "Parameter" documentation node for a routine parameter, holding its name, data type
 * name and direction. BuildParameterList applies Build to every named, non-system parameter under
 * one owner.
 */
using Devart.SytaTor;
using Devart.SytaTor.DbObjectModels;
using Devart.SytaTor.DbObjectModels.Oracle;
using Devart.SytaTor.Documenter;
using Devart.SytaTor.Oracle;
using System.Collections.Generic;

namespace DocumenterBuilders
{
    internal class ParameterModelBuilder : IModelBuilder
    {
        public IDocModel Build(IDbObjectModel model, IDocModel owner, BuilderContext context)
        {
            // Any model that is not a ParameterModel makes the cast throw InvalidCastException.
            ParameterModel parameter = (ParameterModel)model;
            DocModel docModel = new DocModel("Parameter");
            global::Devart.SytaTor.Documenter.Property property = (global::Devart.SytaTor.Documenter.Property)docModel.GetProperty("Name");
            property.Value = parameter.Name;
            property.Visible = true;
            docModel.Owner = owner;
            // DataType must not be null, since its Name is read into the property.
            docModel.AddProperty(new IncludableProperty("DataType", parameter.DataType.Name, PresentationType.String, DocumenterSR.PropertyNameDataType));
            docModel.AddProperty(new IncludableProperty("Direction", parameter.Direction, PresentationType.String, OracleDocumenterSR.PropertyNameDirection));
            return docModel;
        }

        public void BuildDependencies(IDocModel model, IDictionary<DbObjectType, IEnumerable<IDocModel>> dependencies)
        {
        }

        public IncludableList<IDocModel> BuildParameterList(IList<IDbObjectModel> parameters, IDocModel owner)
        {
            IncludableList<IDocModel> docModels = new IncludableList<IDocModel>(parameters.Count);
            foreach (IDbObjectModel item in parameters)
            {
                // System and unnamed parameters are dropped, so the result may hold fewer entries
                // than the input, and an empty input yields an empty list.
                if (!item.IsSystem && item.Name != null)
                {
                    docModels.Add(this.Build(item, owner, null));
                }
            }

            return docModels;
        }
    }
}
