/*
 * Turns an index object model into a documentation model of type "Index". A Key property
 * describing the related primary or unique key is inserted first. The rest are comma-separated
 * column names, flags, per-column sort directions, tablespace and partitioning. Both column texts
 * walk the same Columns list, so their positions line up. BuildIndexDocs maps a list through Build
 * with a null context, and BuildDependencies adds nothing.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Devart.SytaTor;
using Devart.SytaTor.DbObjectModels;
using Devart.SytaTor.DbObjectModels.Oracle;
using Devart.SytaTor.Documenter;
using Devart.SytaTor.Documenter.Model;
using Devart.SytaTor.Documenter.ModelBuilder;
using Devart.SytaTor.Oracle;

namespace DocumenterBuilders
{
	internal class IndexDocBuilder : IModelBuilder
	{
		public IDocModel Build(IDbObjectModel model, IDocModel owner, BuilderContext context)
		{
			// The direct cast throws for a model that is not an OracleIndexModel.
			OracleIndexModel index = (OracleIndexModel)model;
			DocModel docModel = new DocModel("Index");
			docModel.Owner = owner;
			docModel.Id = index.UID;
			Property nameProperty = (Property)docModel.GetProperty("Name");
			nameProperty.Value = index.Name;
			nameProperty.Visible = true;
			// Inserted at position 0 so that the key summary comes ahead of the properties already
			// on the model.
			docModel.InsertProperty(0, new IncludableProperty("Key", BuildKeyReference(index), PresentationType.MemberListBoxDescription, DocumenterSR.PropertyNameKey));
			StringBuilder columns = new StringBuilder();
			// Columns are joined with ", " and the separator is skipped before the first name;
			// columns A and B give "A, B".
			foreach (IDbObjectReference column in index.Columns)
			{
				if (columns.Length > 0)
				{
					columns.Append(", ");
				}
				columns.Append(column.Name);
			}
			docModel.AddProperty(new IncludableProperty("Columns", columns, PresentationType.MemberListBoxDescription, DocumenterSR.PropertyNameColumns));
			docModel.AddProperty(new IncludableProperty("Unique", index.IsUnique, PresentationType.MemberListBoxDescription, DocumenterSR.PropertyNameUnique));
			docModel.AddProperty(new IncludableProperty("Bitmap", index.IsBitmap, PresentationType.MemberListBoxDescription, OracleDocumenterSR.PropertyNameBitmap));
			docModel.AddProperty(new IncludableProperty("Reverse", index.IsReverse, PresentationType.MemberListBoxDescription, OracleDocumenterSR.PropertyNameReverse));
			docModel.AddProperty(new IncludableProperty("Unsorted", index.IsUnsorted, PresentationType.MemberListBoxDescription, OracleDocumenterSR.PropertyNameUnsorted));
			docModel.AddProperty(new IncludableProperty("Visible", index.IsVisible.GetValueOrNotSupported(), PresentationType.MemberListBoxDescription, OracleDocumenterSR.PropertyNameVisible));
			StringBuilder sortOrders = new StringBuilder();
			// This is a second pass over the same Columns in the same order, so the Nth direction
			// belongs to the Nth column name in the Columns text.
			foreach (IDbObjectReference column in index.Columns)
			{
				if (sortOrders.Length > 0)
				{
					sortOrders.Append(", ");
				}
				// Each column's item info is looked up by its name, and only its Direction is
				// written.
				sortOrders.Append(index.GetIndexItemInfo<IndexItemInfo>(column.Name).Direction);
			}
			docModel.AddProperty(new IncludableProperty("SortOrders", sortOrders, PresentationType.MemberListBoxDescription, OracleDocumenterSR.PropertyNameKeySortOrders));
			docModel.AddProperty(new IncludableProperty("Tablespase", index.TablespaceName, PresentationType.MemberListBoxDescription, OracleDocumenterSR.PropertyNameTablespase));
			docModel.AddProperty(new IncludableProperty("Partitioning", index.IsPartitioned, PresentationType.MemberListBoxDescription, OracleDocumenterSR.PropertyNamePartitioning));
			return docModel;
		}

		public void BuildDependencies(IDocModel docModel, IDictionary<DbObjectType, IEnumerable<IDocModel>> dependencies)
		{
		}

		/// <summary>
		/// Each index model becomes one doc in input order, and all of them share the given owner.
		/// </summary>
		public IncludableList<IDocModel> BuildIndexDocs(IList<IDbObjectModel> indexes, IDocModel owner)
		{
			IncludableList<IDocModel> result = new IncludableList<IDocModel>(indexes.Count);
			foreach (IDbObjectModel index in indexes)
			{
				result.Add(Build(index, owner, null));
			}
			return result;
		}

		/// <summary>
		/// Builds a key reference holding at most one entry. It is empty when the index is not an
		/// OracleIndexModel, has no related key, or when the related object is not an
		/// OracleUniqueKeyModel.
		/// </summary>
		private KeyModelReference BuildKeyReference(IndexModel index)
		{
			List<KeyModelInfo> keys = new List<KeyModelInfo>(1);
			OracleIndexModel oracleIndex = index as OracleIndexModel;
			if (oracleIndex != null)
			{
				// Checking RelatedKey for null before reading Object avoids a null dereference,
				// and the `as` cast turns other key types into null.
				OracleUniqueKeyModel relatedKey = ((oracleIndex.RelatedKey == null) ? null : (oracleIndex.RelatedKey.Object as OracleUniqueKeyModel));
				if (relatedKey != null)
				{
					// IsPrimary chooses between the "Primary" and "UniqueKey" entry and its
					// description format; both point at the "Indexes" member.
					if (relatedKey.IsPrimary)
					{
						keys.Add(new KeyModelInfo
						{
							ObjectType = "Primary",
							Description = string.Format(DocumenterSR.KeyInfoDescriptionPrimaryKey, oracleIndex.RelatedKey.Name),
							KeyMember = "Indexes"
						});
					}
					else
					{
						keys.Add(new KeyModelInfo
						{
							ObjectType = "UniqueKey",
							Description = string.Format(DocumenterSR.KeyInfoDescriptionUniqueKey, oracleIndex.RelatedKey.Name),
							KeyMember = "Indexes"
						});
					}
				}
			}
			return new KeyModelReference(keys.ToArray());
		}
	}
}
