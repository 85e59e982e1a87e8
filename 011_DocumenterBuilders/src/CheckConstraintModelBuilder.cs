/*
 * Turns an Oracle check constraint model into a "CheckConstraint" documentation node that holds
 * its name, a comma-joined column list, its expression and its state flags as includable
 * properties. BuildCheckConstraints runs Build over a mixed list of constraint models, keeps only
 * the check constraints, and returns them as one includable list under a shared owner.
 */
using Devart.SytaTor;
using Devart.SytaTor.DbObjectModels;
using Devart.SytaTor.DbObjectModels.Oracle;
using Devart.SytaTor.Documenter;
using Devart.SytaTor.Oracle;
using System.Collections.Generic;
using System.Text;

namespace DocumenterBuilders
{
    internal class CheckConstraintModelBuilder : IModelBuilder
    {
        public IDocModel Build(IDbObjectModel model, IDocModel owner, BuilderContext context)
        {
            // The cast throws InvalidCastException for any other model type; BuildCheckConstraints
            // filters by type before calling, so that path never reaches it.
            OracleCheckConstraintModel constraint = (OracleCheckConstraintModel)model;
            DocModel docModel = new DocModel("CheckConstraint");
            docModel.Owner = owner;
            // The node id is the constraint's UID, not its name.
            docModel.Id = constraint.UID;
            global::Devart.SytaTor.Documenter.Property property = (global::Devart.SytaTor.Documenter.Property)docModel.GetProperty("Name");
            property.Value = constraint.Name;
            property.Visible = true;
            StringBuilder stringBuilder = new StringBuilder();
            // Joins column names with ", " and no trailing separator: columns A, B, C give "A, B,
            // C", and no columns leave the text empty.
            foreach (IDbObjectReference column in constraint.Columns)
            {
                if (stringBuilder.Length > 0)
                {
                    stringBuilder.Append(", ");
                }

                stringBuilder.Append(column.Name);
            }

            docModel.AddProperty(new IncludableProperty("Columns", stringBuilder, PresentationType.String, DocumenterSR.PropertyNameColumns));
            docModel.AddProperty(new IncludableProperty("Constraint", constraint.LogicalExpression, PresentationType.String, OracleDocumenterSR.PropertyNameConstraint));
            docModel.AddProperty(new IncludableProperty("Enabled", constraint.IsEnabled, PresentationType.String, OracleDocumenterSR.PropertyNameEnabled));
            docModel.AddProperty(new IncludableProperty("Validate", constraint.IsValidate, PresentationType.String, OracleDocumenterSR.PropertyNameValidate));
            docModel.AddProperty(new IncludableProperty("Rely", constraint.IsRely, PresentationType.String, OracleDocumenterSR.PropertyNameRely));
            docModel.AddProperty(new IncludableProperty("Deferred", constraint.Deferred, PresentationType.String, OracleDocumenterSR.PropertyNameDeferred));
            docModel.AddProperty(new IncludableProperty("Deferrable", constraint.Deferrable, PresentationType.String, OracleDocumenterSR.PropertyNameDeferrable));
            return docModel;
        }

        public void BuildDependencies(IDocModel model, IDictionary<DbObjectType, IEnumerable<IDocModel>> dependencies)
        {
        }

        public IncludableList<IDocModel> BuildCheckConstraints(IList<IDbObjectModel> constraints, IDocModel owner)
        {
            // Capacity is set to the input count, but the result holds fewer items when some
            // constraints are of other kinds, and none when the input is empty.
            IncludableList<IDocModel> docModels = new IncludableList<IDocModel>(constraints.Count);
            foreach (IDbObjectModel item in constraints)
            {
                if (item is OracleCheckConstraintModel)
                {
                    // Build never reads its context argument, so null is passed here.
                    docModels.Add(this.Build(item, owner, null));
                }
            }

            return docModels;
        }
    }
}
