/*
 * Turns an Oracle column model into a documentation model of type "Column". It puts first a Key
 * property that summarizes every unique key, foreign key, index and check constraint on the owning
 * table that names the column. Data type details come from the column's data type model, and the
 * Virtual and Description entries are added only when the owner is a table. BuildVisibleColumnDocs
 * builds docs for the non-hidden columns. BuildExpressionDocs builds separate "Expression" docs
 * for columns that are both virtual and visible. Every match against keys and indexes compares
 * column names exactly.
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
	internal class OracleColumnDocBuilder : IModelBuilder
	{
		public IDocModel Build(IDbObjectModel model, IDocModel owner, BuilderContext context)
		{
			// The direct cast throws for a model that is not an OracleColumnModel.
			OracleColumnModel column = (OracleColumnModel)model;
			DocModel docModel = new DocModel("Column");
			docModel.Owner = owner;
			docModel.Id = column.UID;
			Property nameProperty = (Property)docModel.GetProperty("Name");
			nameProperty.Value = column.Name;
			nameProperty.Visible = true;
			docModel.InsertProperty(0, new IncludableProperty("Key", BuildKeyReference(column), PresentationType.MemberListBoxDescription, DocumenterSR.PropertyNameKey));
			// The `as` cast leaves dataType null for other type models, so Length, Precision and
			// Scale are then stored as null through the `?.` operator.
			OracleDataTypeModel dataType = column.DataType.Object as OracleDataTypeModel;
			docModel.AddProperty(new IncludableProperty("DataType", column.DataType.Name, PresentationType.MemberListBoxDescription, DocumenterSR.PropertyNameDataType));
			docModel.AddProperty(new IncludableProperty("DataTypeOwner", column.DataTypeOwner, PresentationType.MemberListBoxDescription, OracleDocumenterSR.PropertyNameDataTypeOwner));
			docModel.AddProperty(new IncludableProperty("Length", dataType?.Length, PresentationType.MemberListBoxDescription, DocumenterSR.PropertyNameLength));
			docModel.AddProperty(new IncludableProperty("Precision", dataType?.Precision, PresentationType.MemberListBoxDescription, DocumenterSR.PropertyNamePrecision));
			docModel.AddProperty(new IncludableProperty("Scale", dataType?.Scale, PresentationType.MemberListBoxDescription, DocumenterSR.PropertyNameScale));
			docModel.AddProperty(new IncludableProperty("CharUsed", column.CharUsed, PresentationType.MemberListBoxDescription, OracleDocumenterSR.PropertyNameCharUsed));
			// "Nulls" holds the negation of Nullable, so a nullable column stores false and a NOT
			// NULL column stores true.
			docModel.AddProperty(new IncludableProperty("Nulls", !column.Nullable, PresentationType.MemberListBoxDescription, DocumenterSR.PropertyNameNulls));
			docModel.AddProperty(new IncludableProperty("Default", column.DefaultValue, PresentationType.MemberListBoxDescription, DocumenterSR.PropertyNameDefault));
			docModel.AddProperty(new IncludableProperty("DefaultOrNull", column.IsDefaultOnNulls, PresentationType.MemberListBoxDescription, OracleDocumenterSR.PropertyNameDefaultOrNull));
			docModel.AddProperty(new IncludableProperty("NestedTable", column.IsNestedTable, PresentationType.MemberListBoxDescription, OracleDocumenterSR.PropertyNameNestedTable));
			docModel.AddProperty(new IncludableProperty("Reference", column.IsReference, PresentationType.MemberListBoxDescription, OracleDocumenterSR.PropertyNameReference));
			// The match is an exact string comparison with "Table"; for any other owner the
			// Virtual flag and the Description member are left out. Description goes in through
			// AddMember, not AddProperty.
			if (owner.ObjectType == "Table")
			{
				docModel.AddProperty(new IncludableProperty("Virtual", column.IsVirtual, PresentationType.MemberListBoxDescription, OracleDocumenterSR.PropertyNameVirtual));
				docModel.AddMember(new IncludableProperty("Description", column.Description, PresentationType.MemberListBoxDescription, DocumenterSR.PropertyNameDescription));
			}
			return docModel;
		}

		public void BuildDependencies(IDocModel docModel, IDictionary<DbObjectType, IEnumerable<IDocModel>> dependencies)
		{
		}

		/// <summary>
		/// Hidden columns are skipped, so the result can be shorter than the presized capacity.
		/// Each item is cast to OracleColumnModel, which throws for any other column type.
		/// </summary>
		public IncludableList<IDocModel> BuildVisibleColumnDocs(IList<IColumnModel> columns, IDocModel owner)
		{
			IncludableList<IDocModel> result = new IncludableList<IDocModel>(columns.Count);
			foreach (IColumnModel item in columns)
			{
				OracleColumnModel column = (OracleColumnModel)item;
				if (!column.IsHidden)
				{
					result.Add(Build(column, owner, null));
				}
			}
			return result;
		}

		/// <summary>
		/// The expression docs get no Owner or Id; each one carries only its name and the column's
		/// ComputeExpression.
		/// </summary>
		public IncludableList<DocModel> BuildExpressionDocs(IList<IColumnModel> columns)
		{
			IncludableList<DocModel> result = new IncludableList<DocModel>(columns.Count);
			foreach (IColumnModel item in columns)
			{
				OracleColumnModel column = (OracleColumnModel)item;
				if (column.IsVirtual && !column.IsHidden)
				{
					DocModel docModel = new DocModel("Expression");
					Property nameProperty = (Property)docModel.GetProperty("Name");
					nameProperty.Value = column.Name;
					nameProperty.Visible = true;
					docModel.AddProperty(new IncludableProperty("Definition", column.ComputeExpression, PresentationType.MemberListBoxDescription, DocumenterSR.PropertyNameDefinition));
					result.Add(docModel);
				}
			}
			return result;
		}

		/// <summary>
		/// Entries go in this order: primary and unique keys, foreign keys, one combined index
		/// entry, then check constraints. Returns an empty reference when nothing names the column.
		/// The cast assumes that the column's parent object is a TableModel.
		/// </summary>
		private KeyModelReference BuildKeyReference(OracleColumnModel column)
		{
			TableModel table = (TableModel)column.Parent.Object;
			List<KeyModelInfo> keys = new List<KeyModelInfo>(1);
			foreach (UniqueKeyModel key in table.Constraints.OfType<UniqueKeyModel>())
			{
				if (key.Columns.FirstOrDefault((IDbObjectReference reference) => reference.Name == column.Name) == null)
				{
					continue;
				}
				// A reference comparison with the table's PrimaryKey decides between "Primary" and
				// "UniqueKey".
				if ((object)key == table.PrimaryKey)
				{
					keys.Add(new KeyModelInfo
					{
						ObjectType = "Primary",
						Description = string.Format(DocumenterSR.KeyInfoDescriptionPrimaryKey, key.Name),
						KeyMember = "Indexes"
					});
				}
				else
				{
					keys.Add(new KeyModelInfo
					{
						ObjectType = "UniqueKey",
						Description = string.Format(DocumenterSR.KeyInfoDescriptionUniqueKey, key.Name),
						KeyMember = "Indexes"
					});
				}
			}
			IList<IDbObjectModel> foreignKeys = table.Members.GetMembersOfType(DbObjectType.ForeignKey);
			if (foreignKeys.Count != 0)
			{
				foreach (IDbObjectModel member in foreignKeys)
				{
					ForeignKeyModel foreignKey = (ForeignKeyModel)member;
					// Only the foreign key's own columns on this table are matched, not the
					// columns of the target table.
					if (foreignKey.GetOwnColumns().Where((IDbObjectReference reference) => reference.Name == column.Name).FirstOrDefault() != null)
					{
						keys.Add(new KeyModelInfo
						{
							ObjectType = "ForeignKey",
							Description = string.Format(DocumenterSR.KeyInfoDescriptionForeignKeys, foreignKey.Name, foreignKey.TargetTable.Name),
							KeyMember = "ForeignKeys"
						});
					}
				}
			}
			// All matching indexes collapse into a single entry. If IX1 and IX2 both contain the
			// column, the description is the formatted IX1 text, a line break and then "IX2", and
			// KeyCount is 2.
			if (table.Indexes.Count != 0)
			{
				int indexCount = 0;
				StringBuilder indexNames = new StringBuilder();
				foreach (IIndexModel index in table.Indexes)
				{
					if ((from IDbObjectReference reference in ((IColumnReferencesModel)index).Columns
						where reference.Name == column.Name
						select reference).FirstOrDefault() != null)
					{
						// The post-increment makes this true only for the first matching index,
						// which gets the formatted header; later names are only appended on new
						// lines.
						if (indexCount++ == 0)
						{
							indexNames.AppendFormat(DocumenterSR.KeyInfoDescriptionIndexes, index.Name);
						}
						else
						{
							indexNames.AppendLine().Append(index.Name);
						}
					}
				}
				if (indexCount > 0)
				{
					keys.Add(new KeyModelInfo
					{
						ObjectType = "Index",
						Description = indexNames.ToString(),
						KeyCount = indexCount,
						KeyMember = "Indexes"
					});
				}
			}
			IList<IDbObjectModel> checkConstraints = table.Members.GetMembersOfType(DbObjectType.CheckConstraint);
			if (checkConstraints.Count != 0)
			{
				// The foreach casts each member to OracleCheckConstraintModel, so a check
				// constraint member of any other class would throw.
				foreach (OracleCheckConstraintModel checkConstraint in checkConstraints)
				{
					if ((from IDbObjectReference reference in checkConstraint.Columns
						where reference.Name == column.Name
						select reference).FirstOrDefault() != null)
					{
						keys.Add(new KeyModelInfo
						{
							ObjectType = "CheckConstraint",
							Description = string.Format(OracleDocumenterSR.KeyInfoDescriptionCheckConstraint, checkConstraint.Name),
							KeyMember = "CheckConstraints"
						});
					}
				}
			}
			// The array may be empty, and it then yields a Key property with no entries.
			return new KeyModelReference(keys.ToArray());
		}
	}
}
