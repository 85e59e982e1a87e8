/*
 * Builds documentation models for Oracle columns. CreateColumnDocuments walks the column list in
 * order, pairs each column with the name at the same index in a separate name list, and hands each
 * pair to CreateColumnDocument, which makes one "Column" model under the given owner.
 * BuildDependencies does nothing.
 */
using System.Collections;
using System.Collections.Generic;
using Devart.SytaTor;
using Devart.SytaTor.DbObjectModels;
using Devart.SytaTor.Documenter;
using Devart.SytaTor.DbObjectModels.Oracle;
using Devart.SytaTor.Oracle;

namespace DocumenterBuilders
{
    class ColumnDocumentFactory
    {
        #region Methods

        public IDocModel CreateColumnDocument(OracleColumnModel model, string name, IDocModel owner)
        {
            DocModel docModel = new DocModel("Column");
            docModel.Owner = owner;
            //Name property config
            Property nameProp = (Property)docModel.GetProperty("Name");
            // The visible Name comes from the caller's name list, while the column model's own
            // Name is kept separately as the Alias property.
            nameProp.Value = name;
            nameProp.Visible = true;
            // Properties
            docModel.AddProperty(new IncludableProperty("Alias", model.Name, PresentationType.Property, OracleDocumenterSR.PropertyNameAlias));
            // Members
            docModel.AddMember(new IncludableProperty("Description", model.Description, PresentationType.Property, DocumenterSR.PropertyNameDescription));

            return docModel;
        }

        #endregion

        #region Dependencies

        public void BuildDependencies(IDocModel model, IDictionary<DbObjectType, IEnumerable<IDocModel>> childModels)
        {
        }

        #endregion

        #region Column lists

        public IncludableList<IDocModel> CreateColumnDocuments(System.Collections.Generic.IList<string> originalColumnNames, System.Collections.Generic.IList<IDbObjectModel> columns, IDocModel owner)
        {
            // Sized to the column count, so the result has one entry per column.
            IncludableList<IDocModel> columnModelList = new IncludableList<IDocModel>(columns.Count);
            for (int j = 0; j < columns.Count; j++)
            {
                // The name list may be shorter than the column list: with 3 columns and 2 names,
                // the third column gets an empty name instead of an index error.
                string colName = j < originalColumnNames.Count ? originalColumnNames[j] : string.Empty;
                // The cast throws InvalidCastException if any entry is not an OracleColumnModel.
                columnModelList.Add(CreateColumnDocument((OracleColumnModel)columns[j], colName, owner));
            }

            return columnModelList;
        }

        #endregion
    }

}
