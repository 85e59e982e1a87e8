/*
 * Turns a foreign key object model into a documentation model of type "ForeignKey". It sets the
 * owner, the id and a visible name, then appends a comma-separated column list and the key's
 * delete rule and state flags as includable properties. BuildForeignKeyDocs runs Build over a list
 * with a null context, keeping the input order. BuildDependencies adds nothing.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Devart.SytaTor;
using Devart.SytaTor.DbObjectModels.Oracle;
using Devart.SytaTor.Documenter;
using Devart.SytaTor.Documenter.Model;
using Devart.SytaTor.Documenter.ModelBuilder;
using Devart.SytaTor.Oracle;

namespace DocumenterBuilders
{
	internal class ForeignKeyDocBuilder : IModelBuilder
	{
		public IDocModel Build(IDbObjectModel model, IDocModel owner, BuilderContext context)
		{
			// The direct cast throws InvalidCastException for any model that is not an
			// OracleForeignKeyModel.
			OracleForeignKeyModel foreignKey = (OracleForeignKeyModel)model;
			DocModel docModel = new DocModel("ForeignKey");
			docModel.Owner = owner;
			docModel.Id = foreignKey.UID;
			// Name is fetched from the new model's existing properties rather than added, and is
			// cast to Property so that its value and visibility can be set.
			Property nameProperty = (Property)docModel.GetProperty("Name");
			nameProperty.Value = foreignKey.Name;
			nameProperty.Visible = true;
			StringBuilder columns = new StringBuilder();
			// Only references whose ReferenceType is ForeignKey are listed, so other references on
			// the key are skipped; references A and B give "A, B", and no matching references give
			// an empty builder.
			foreach (IDbObjectReference column in foreignKey.References.Where((IDbObjectReference reference) => reference.ReferenceType.Equals(DbObjectReferenceType.ForeignKey)))
			{
				// The separator goes before every name except the first, so the text has no
				// leading or trailing comma.
				if (columns.Length > 0)
				{
					columns.Append(", ");
				}
				columns.Append(column.Name);
			}
			// The StringBuilder itself is stored as the value, not a string made from it.
			docModel.AddProperty(new IncludableProperty("Columns", columns, PresentationType.MemberListBoxDescription, DocumenterSR.PropertyNameColumns));
			docModel.AddProperty(new IncludableProperty("DeleteRule", foreignKey.DeleteRule, PresentationType.MemberListBoxDescription, OracleDocumenterSR.PropertyNameDeleteRule));
			docModel.AddProperty(new IncludableProperty("Enabled", foreignKey.IsEnabled, PresentationType.MemberListBoxDescription, OracleDocumenterSR.PropertyNameEnabled));
			docModel.AddProperty(new IncludableProperty("Validate", foreignKey.IsValidate, PresentationType.MemberListBoxDescription, OracleDocumenterSR.PropertyNameValidate));
			docModel.AddProperty(new IncludableProperty("Rely", foreignKey.IsRely, PresentationType.MemberListBoxDescription, OracleDocumenterSR.PropertyNameRely));
			docModel.AddProperty(new IncludableProperty("Deferred", foreignKey.Deferred, PresentationType.MemberListBoxDescription, OracleDocumenterSR.PropertyNameDeferred));
			docModel.AddProperty(new IncludableProperty("Deferrable", foreignKey.Deferrable, PresentationType.MemberListBoxDescription, OracleDocumenterSR.PropertyNameDeferrable));
			return docModel;
		}

		public void BuildDependencies(IDocModel docModel, IDictionary<DbObjectType, IEnumerable<IDocModel>> dependencies)
		{
		}

		/// <summary>
		/// The result is presized to the input count, and the elements are built in order and share
		/// the one owner.
		/// </summary>
		public IncludableList<IDocModel> BuildForeignKeyDocs(IList<IDbObjectModel> foreignKeys, IDocModel owner)
		{
			IncludableList<IDocModel> result = new IncludableList<IDocModel>(foreignKeys.Count);
			foreach (IDbObjectModel foreignKey in foreignKeys)
			{
				result.Add(Build(foreignKey, owner, null));
			}
			return result;
		}
	}
}
