using Devart.SytaTor;
using Devart.SytaTor.DbObjectModels;
using Devart.SytaTor.DbObjectModels.Oracle;
using Devart.SytaTor.Documenter;
using Devart.SytaTor.Oracle;
using System.Collections.Generic;
using System.Text;

namespace DocumenterBuilders
{
    /// <summary>
    /// Turns Oracle check constraints into documentation entries with their columns, expression and
    /// state flags.
    /// </summary>
    internal class CheckConstraintModelBuilder : IModelBuilder
    {
        public IDocModel Build(IDbObjectModel model, IDocModel owner, BuilderContext context)
        {
            OracleCheckConstraintModel obj = (OracleCheckConstraintModel)model;
            DocModel obj2 = new DocModel("CheckConstraint");
            obj2.Owner = owner;
            // The constraint's UID is used as the Id, so entries can be told apart even when names
            // repeat.
            obj2.Id = ((DbObjectModel)obj).UID;
            global::Devart.SytaTor.Documenter.Property property = (global::Devart.SytaTor.Documenter.Property)obj2.GetProperty("Name");
            property.Value = ((DbObjectModel)obj).Name;
            property.Visible = true;
            // Column names are joined with ", ", for example A, B, C. No columns give an empty
            // value.
            StringBuilder stringBuilder = new StringBuilder();
            foreach (IDbObjectReference column in obj.Columns)
            {
                if (stringBuilder.Length > 0)
                {
                    stringBuilder.Append(", ");
                }

                stringBuilder.Append(column.Name);
            }

            // The StringBuilder itself is stored as the value, not a string, so any later output
            // depends on how the value is turned into text.
            obj2.AddProperty((IProperty)new IncludableProperty("Columns", (object)stringBuilder, PresentationType.String, DocumenterSR.PropertyNameColumns));
            obj2.AddProperty((IProperty)new IncludableProperty("Constraint", (object)((CheckConstraintModel)obj).LogicalExpression, PresentationType.String, OracleDocumenterSR.PropertyNameConstraint));
            obj2.AddProperty((IProperty)new IncludableProperty("Enabled", (object)obj.IsEnabled, PresentationType.String, OracleDocumenterSR.PropertyNameEnabled));
            obj2.AddProperty((IProperty)new IncludableProperty("Validate", (object)obj.IsValidate, PresentationType.String, OracleDocumenterSR.PropertyNameValidate));
            obj2.AddProperty((IProperty)new IncludableProperty("Rely", (object)obj.IsRely, PresentationType.String, OracleDocumenterSR.PropertyNameRely));
            obj2.AddProperty((IProperty)new IncludableProperty("Deferred", (object)obj.Deferred, PresentationType.String, OracleDocumenterSR.PropertyNameDeferred));
            obj2.AddProperty((IProperty)new IncludableProperty("Deferrable", (object)obj.Deferrable, PresentationType.String, OracleDocumenterSR.PropertyNameDeferrable));
            return (IDocModel)obj2;
        }

        public void BuildDependencies(IDocModel model, IDictionary<DbObjectType, IEnumerable<IDocModel>> dependencies)
        {
        }

        /// <summary>
        /// Only OracleCheckConstraintModel items are kept and others are silently dropped, so a
        /// mixed constraint list is allowed. The capacity is the full input count.
        /// </summary>
        public IncludableList<IDocModel> BuildCheckConstraints(IList<IDbObjectModel> constraints, IDocModel owner)
        {
            IncludableList<IDocModel> obj = new IncludableList<IDocModel>(constraints.Count);
            foreach (IDbObjectModel item in constraints)
            {
                if (item is OracleCheckConstraintModel)
                {
                    obj.Add(this.Build(item, owner, (BuilderContext)null));
                }
            }

            return obj;
        }
    }
}
