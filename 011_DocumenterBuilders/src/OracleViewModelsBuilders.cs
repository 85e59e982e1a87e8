/*
 * Turns query rows about Oracle views and XML schemas into view and XML schema models that are
 * parented to the current database. Both readers capture the database root model in BeforeFetch,
 * which has to run before Read, and pass each finished model to SetBuildModel. The view reader
 * also cuts a check-option or read-only clause off the definition and formats the rest. For valid
 * views it then describes the query on a locked connection to collect column names.
 */
using Devart.Common;
using Devart.SytaTor;
using Devart.SytaTor.Data;
using Devart.SytaTor.DbObjectModels;
using Devart.SytaTor.DbObjectModels.Oracle;
using Devart.SytaTor.DbObjects.Oracle;
using Devart.SytaTor.Utils;
using Devart.Shell;
using System;
using System.Data;
using System.Data.Common;
using System.Text;
using SchemaType = Devart.SytaTor.SchemaType;

namespace DocumenterBuilders
{
	internal class OracleViewReader : OracleReaderBase
	{
		#region Static members

		/// <summary>
		/// Collection name passed to the base constructor.
		/// </summary>
		public static string ViewsCollectionName = "Views";

		#endregion

		#region Constants

		private const byte ViewDefinitionProperty = 5;
		private const int WithKeywordId = 3010;
		private const LexerBehavior RestrictionLexerBehavior = (LexerBehavior)0x53;
		private const TokenType EndOfFileTokenType = (TokenType)9;
		private const SchemaType NoSchemaType = default(SchemaType);

		#endregion

		#region Private variables

		/// <summary>
		/// Database root model set in BeforeFetch and null before it; Read and BuildColumnInfoList
		/// use its name and UID.
		/// </summary>
		private IDbObjectModel m_databaseScope;

		#endregion

		#region Constructors

		public OracleViewReader()
			: base(ViewsCollectionName)
		{
		}

		#endregion

		#region IQueryViewModelBuilder Members

		public override string GetQuery(string databaseName)
		{
			return BuildQuery("View", databaseName);
		}

		public override void BeforeFetch()
		{
			base.BeforeFetch();
			m_databaseScope = Context.GetRootModel(DbObjectType.Database);
		}

		public override void Read(IDataReader reader)
		{
			// The view name has Schema and Name parts, and the schema is the database scope's
			// name; both RootUID and ParentUID point at the database.
			var viewName = new ObjectModelName(Context.NameConverter)
			{
				Parts =
				{
					{ "Schema", m_databaseScope.Name },
					{ "Name", reader.GetString(reader.GetOrdinal("object_name")) },
				}
			};

			viewName.RootUID = viewName.ParentUID = m_databaseScope.UID;

			var view = new OracleViewModel(viewName, GetServerContext());
			view.Status = reader.GetString(reader.GetOrdinal("status"));
			// CREATED and LAST_DDL_TIME are read through ReaderExtensions.GetValue with
			// DateTime.MinValue as the default.
			view.CreateDate = ReaderExtensions.GetValue<DateTime>(reader, "CREATED", DateTime.MinValue);
			view.ModifyDate = ReaderExtensions.GetValue<DateTime>(reader, "LAST_DDL_TIME", DateTime.MinValue);
			view.Description = reader.GetString(reader.GetOrdinal("COMMENTS"));

			// EDITIONING_VIEW is read only when the server reports SupportsEditioning.
			if (Context.ServerInfo.IsPropertySupported("SupportsEditioning"))
			{
				view.IsEditioning = reader.GetString(reader.GetOrdinal("EDITIONING_VIEW")) == "Y";
			}

			view.OidText = reader.GetString(reader.GetOrdinal("OID_TEXT"));
			view.TypeText = reader.GetString(reader.GetOrdinal("TYPE_TEXT"));
			view.ViewType = reader.GetString(reader.GetOrdinal("VIEW_TYPE"));
			view.ViewTypeOwner = reader.GetString(reader.GetOrdinal("VIEW_TYPE_OWNER"));

			// GetRestriction trims definitionText through ref before it is formatted and cached,
			// so the cached definition no longer holds the recognised restriction clause.
			string definitionText = OracleSourceObjectUtils.NormalizeSources(reader.GetString(reader.GetOrdinal("TEXT")));
			view.Restrictions = GetRestriction(ref definitionText);

			var container = ServiceManager.GetContainer(Context.ServerInfo.Provider);
			var formatter = container.Resolve<ICodeFormatter>();
			var defaultSessionSettings = new CodeFormatterSettings(container, Context.ServerInfo);
			// Formatted with default formatter settings for this server and cached under
			// ViewDefinitionProperty.
			view.SetCachedString(ViewDefinitionProperty, 
				formatter.FormatText(definitionText, null, defaultSessionSettings), Cache);

			int idxConstraintName = reader.GetOrdinal("constraint_name");
			if (idxConstraintName > -1)
			{
				var constraint = new OracleCheckConstraintModel(
					new ObjectModelName(Context.NameConverter), view.Location)
				{
					Name = reader.GetString(idxConstraintName),
					Generated = reader.GetString(reader.GetOrdinal("generated"))
				};
				view.Constraint = constraint;
			}

			// Column names are collected only when Status equals VALID exactly, a case-sensitive
			// ordinal comparison.
			if (string.Equals(view.Status, "VALID"))
				BuildColumnInfoList(GetServerContext().FindConnectionSupport(), view);

			// The parent reference names the database and is bound to the captured root model
			// object.
			view.Parent = MakeObjectReference(m_databaseScope.Name, DbObjectType.Database);
			view.Parent.Object = m_databaseScope;

			SetBuildModel(view);
		}

		/// <summary>
		/// Returns the restriction label and, when a clause is confirmed, cuts sourceText back to
		/// the text before it. Example: for a definition ending in WITH READ ONLY and containing no
		/// WITH CHECK, ind is the index of that WITH READ text, and the tokens read from it there
		/// set readOnly. sourceText is then cut at ind and the result is Read Only.
		/// </summary>
		private string GetRestriction(ref string sourceText)
		{
			bool checkOption = false;
			bool readOnly = false;
			string tokenValue = sourceText.ToUpper();

			// The search runs on an upper-cased copy so that any letter case matches. WITH CHECK
			// is looked for first and WITH READ only if it is absent; if neither is found, the
			// result is empty and sourceText is unchanged.
			int ind = tokenValue.IndexOf("WITH CHECK", 0);
			if (ind == -1)
			{
				ind = tokenValue.IndexOf("WITH READ", 0);
				if (ind == -1 || ind > sourceText.Length)
					return string.Empty;
			}

			// Tokenizing starts at the match, so earlier text cannot set a flag.
			tokenValue = sourceText.Substring(ind, sourceText.Length - ind);

			var lexer = new Lexer(tokenValue, LexerDefinitions.Language, LexerDefinitions.Delimiters, RestrictionLexerBehavior);
			Token token = lexer.GetNextToken();

			while (token.Type != EndOfFileTokenType)
			{
				if (token.Id == WithKeywordId)
				{
					token = lexer.GetNextToken();
					if (token.ToString() == "CHECK")
					{
						checkOption = true;
					}
					else if (token.ToString() == "READ")
					{
						token = lexer.GetNextToken();
						if (token.ToString() == "ONLY")
						{
							readOnly = true;
						}
					}
					// The first WithKeywordId token followed by CHECK, or by READ and then ONLY,
					// cuts the definition at ind and stops the scan. A token with that id that is
					// followed by anything else is skipped and scanning goes on.
					if (readOnly || checkOption)
					{
						sourceText = sourceText.Substring(0, ind);
						break;
					}
				}
				token = lexer.GetNextToken();
			}

			// The flags become the label: Read Only, With Check Option, or an empty string when no
			// clause was confirmed.
			var restrictions = new StringBuilder();
			if (readOnly)
			{
				restrictions.Append("Read Only");
			}

			if (checkOption)
			{
				if (restrictions.Length != 0)
				{
					restrictions.Append(", ");
				}
				restrictions.Append("With Check Option");
			}
			return restrictions.ToString();
		}

		/// <summary>
		/// Fills OriginalColumnNames by asking the server for the schema of the view's definition
		/// query; if the definition is empty nothing is added.
		/// </summary>
		private void BuildColumnInfoList(IDataConnectionSupport connection, OracleViewModel view)
		{
			string definition = view.DefinitionText;

			if (!string.IsNullOrEmpty(definition))
			{
				// Trailing whitespace and semicolons are removed before the text goes to
				// GetSchemaTable, e.g. "SELECT 1 FROM dual ; " becomes "SELECT 1 FROM dual".
				definition = definition.TrimEnd().TrimEnd(';').TrimEnd();
			}

			if (!string.IsNullOrEmpty(definition))
			{
				DataTable schemaTable = null;

				// Skipped when the connection is on another database and its SchemaType is the
				// default value.
				if (connection.Database != m_databaseScope.Name && connection.SchemaType == NoSchemaType)
					return;

				var container = ServiceManager.GetContainer(connection.Provider);
				// The lock context names the view's database, so the schema query runs against it.
				var lockContext = container.Resolve<LockConnectionContext>(container)
					.SetDatabase(m_databaseScope.Name, null);

				// The locked connection is released in finally, even when GetSchemaTable throws.
				IDbConnectionExtension locked = connection.LockConnection(lockContext);
				IDbCommandExtension cmd = connection.CreateCommand(null);
				cmd.Connection = locked;
				try
				{
					schemaTable = QueryHelper.GetSchemaTable(cmd, definition);
				}
				catch (DbException ex)
				{
					ServiceManager.TraceException(this, new MessageException(
						DbErrorsRes.UnableToExtractColumns + " " + DbErrorsRes.InvalidQueryText, ex));
				}
				finally
				{
					connection.UnlockConnection(locked);
				}
				if (schemaTable != null)
				{
					// Each schema row's ColumnName value becomes one entry.
					foreach (DataRow row in schemaTable.Rows)
						view.OriginalColumnNames.Add(row["ColumnName"].ToString());
				}
			}
		}

		#endregion
	}

	internal class XmlSchemeReader : OracleReaderBase
	{
		#region Constants

		private const byte XmlSchemaDefinitionProperty = 134;

		#endregion

		#region Private variables

		private IDbObjectModel m_databaseScope;

		#endregion

		#region Constructors

		public XmlSchemeReader()
			: base("XmlSchemes")
		{
		}

		#endregion

		#region IQueryViewModelBuilder Members

		public override void BeforeFetch()
		{
			base.BeforeFetch();
			m_databaseScope = Context.GetRootModel(DbObjectType.Database);
		}

		public override string GetQuery(string databaseName)
		{
			return BuildQuery("XmlSchema", databaseName);
		}

		public override void Read(IDataReader reader)
		{
			// The model name has only a Name part, taken from SCHEMA_URL, while QUAL_SCHEMA_URL
			// goes to SchemaUrl; LOCAL counts as true when it equals YES in any case.
			var name = new ObjectModelName(Context.NameConverter)
			{
				Parts =
				{
					{ "Name", reader.GetString(reader.GetOrdinal("SCHEMA_URL")) }
				}
			};

			name.RootUID = name.ParentUID = m_databaseScope.UID;

			var schema = new OracleXmlSchemaModel(name, GetServerContext())
			{
				SchemaUrl = reader.GetString(reader.GetOrdinal("QUAL_SCHEMA_URL")),
				IsLocal = string.Equals(reader.GetString(reader.GetOrdinal("LOCAL")), "YES", StringComparison.OrdinalIgnoreCase)
			};

			int idxDefinition = reader.GetOrdinal("schema_clob");
			string schemaClob = reader.GetString(idxDefinition);
			// The schema_clob text is cached under XmlSchemaDefinitionProperty as read, without
			// the formatting applied to view definitions.
			schema.SetCachedString(XmlSchemaDefinitionProperty, schemaClob, Cache);

			schema.Parent = MakeObjectReference(m_databaseScope.Name, DbObjectType.Database);
			schema.Parent.Object = m_databaseScope;

			SetBuildModel(schema);
		}

		#endregion
	}
}
