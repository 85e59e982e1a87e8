/*
 * Reads table columns. The shared ReadColumn fills in the common column data, and Read adds
 * table-specific flags, virtual, identity and XML schema details before attaching the column to
 * its table by TABLE_NAME. Several columns are read only when the server reports the matching
 * feature or when the result set contains them.
 */
using System;
using System.Data;
using System.Diagnostics.CodeAnalysis;

using Devart.SytaTor;
using Devart.SytaTor.DbObjectModels.Oracle;

namespace DocumenterBuilders
{
  internal class TableColumnReader : OracleColumnReader
	{
		public TableColumnReader()
			: base(DbObjectType.Table, "Columns of Table")
		{
		}

		public override string GetQuery(string roleName)
		{
			return this.BuildQuery("Columns of Table", roleName);
		}

		public override void Read(IDataReader reader)
		{
			OracleColumnModel model = this.ReadColumn(reader);
      // The && short-circuits, so USER_GENERATED is read only on servers that support system
      // columns.
      model.IsSystem = Context.ServerInfo.IsPropertySupported("SupportsSystemColumns") &&
        reader.GetString(reader.GetOrdinal("USER_GENERATED")) == "NO";

			model.IsNestedTable = String.Equals(reader.GetString(reader.GetOrdinal("NESTED")), "YES",
																				StringComparison.OrdinalIgnoreCase);
			// VIRTUAL_COLUMN is optional; when the column is absent, IsVirtual keeps its default.
			int ordinal = this.FindFieldIndex(reader, "VIRTUAL_COLUMN");
			if (ordinal >= 0)
			{
				model.IsVirtual = String.Equals(reader.GetString(ordinal), "YES", StringComparison.OrdinalIgnoreCase);

				if (model.IsVirtual)
				{
					// For a virtual column, the DATA_DEFAULT text is the expression, with trailing
					// newlines, tabs and spaces removed.
					model.ComputeExpression = reader.GetString(reader.GetOrdinal("DATA_DEFAULT")).TrimEnd('\n', '\r', '\t', ' ');
				}
			}

			model.IsHidden = String.Equals(reader.GetString(reader.GetOrdinal("HIDDEN_COLUMN")), "YES",
																			StringComparison.OrdinalIgnoreCase);

      // Identity options are read from the same row only for identity columns on servers that
      // support them.
      if (Context.ServerInfo.IsPropertySupported("SupportsColumnIdentity") && 
        reader.GetString(reader.GetOrdinal("IDENTITY_COLUMN")).Equals("YES", StringComparison.CurrentCultureIgnoreCase))
			{
				OracleIdentityOptions identityOptions = new OracleIdentityOptions();
				identityOptions.Initialize(reader);
				model.IdentityOptions = identityOptions;
			}

			model.Description = reader.GetString(reader.GetOrdinal("COMMENTS"));
      // XML schema details need an XMLTYPE data type, server support and an xmlschema column in
      // the result set.
      if (model.DataType.Name == "XMLTYPE" && Context.ServerInfo.IsPropertySupported("SupportsXmlSchemaForXmlTypeColumns"))
      {
        if ((ordinal = this.FindFieldIndex(reader, "xmlschema")) > -1)
        {
          model.XmlSchema = reader.GetString(ordinal);
          model.ElementName = reader.GetString(reader.GetOrdinal("element_name"));

          string storageType = reader.GetString(reader.GetOrdinal("storage_type"));
          if (!String.IsNullOrEmpty(storageType))
          {
            // Hyphens in the storage type become spaces, so A-B gives A B; an empty value leaves
            // StorageType unchanged.
            model.StorageType = storageType.Replace('-', ' ');
          }
        }
      }

      string tableName = reader.GetString(reader.GetOrdinal("TABLE_NAME"));

			this.AttachToOwner(model, tableName);
		}
	}
}
