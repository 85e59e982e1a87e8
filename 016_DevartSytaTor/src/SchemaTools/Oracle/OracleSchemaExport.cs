/*
 * Oracle-specific schema export hooked into the base export pipeline. It adds users and roles when
 * permissions are exported and drops objects whose names hold a dollar sign. It wraps each table's
 * data in ALTER statements that disable and then restore foreign keys, writes CONNECT and
 * CURRENT_SCHEMA statements, and chooses a reader for each column's values.
 * PreSchemaExportTableData and PostSchemaExportTableData share currentTable and
 * tableWithDisabledForeignKeys, so Pre must run for a table before its Post. AnalyzeRowSize fills
 * isVarLengthColumn, and RetrieveProviderSpecificValue reads it by column index together with the
 * lazily filled retrieveDataMethods cache.
 */
using Devart.Data.Oracle;
using Devart.SytaTor;
using Devart.SytaTor.Compare;
using Devart.SytaTor.Data;
using Devart.SytaTor.DbObjectControllers.Oracle;
using Devart.SytaTor.DbObjects;
using Devart.SytaTor.DbObjects.Oracle;
using Devart.SytaTor.Oracle;
using Devart.SytaTor.SchemaTools;
using Devart.Shell;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Runtime.InteropServices;

namespace Devart.SytaTor.SchemaTools.Oracle
{
	internal class OracleSchemaExport : SchemaExport
	{
		/// <summary>
		/// Copy of the current table with every foreign key disabled. Pre builds it and Post
		/// compares against it.
		/// </summary>
		private OracleTable tableWithDisabledForeignKeys;
		/// <summary>
		/// Table whose rows are being exported. Pre sets it and Post reads it.
		/// </summary>
		private IDbTable currentTable;

		public OracleSchemaExport()
		{
		}

		/// <summary>
		/// True only when the server reports HasDbaPrivileges and the IncludePermissions option is
		/// on, which it is not by default. The unboxing cast throws if that property is null or not
		/// a bool.
		/// </summary>
		protected bool CanIncludePermissions()
		{
			return ((bool)((IPropertyProvider)base.ConnectionSupport.ServerInformation).GetProperty("HasDbaPrivileges") && SytaTorUtils.GetOptionValue<bool>(base.SchemaExportTemplate.Options, "IncludePermissions", false));
		}

		protected override bool AddAssociatedTriggersToTables
		{
			get
			{
				return false;
			}
		}

		protected override Guid ProviderId
		{
			get
			{
				return Constants.OracleProviderId;
			}
		}

		protected override void BeginCommit()
		{
			base.BeginCommit();
			// After the base step, a BeginCommit marker item with no text is written to the export
			// buffer. EndCommit mirrors this after the base ends the commit.
			base.WriteSchemaExportBuffer(new SchemaExportReaderItem(ReaderItemType.BeginCommit, null));
		}

		protected override void EndCommit()
		{
			base.EndCommit();
			base.WriteSchemaExportBuffer(new SchemaExportReaderItem(ReaderItemType.EndCommit, null));
		}

		protected override IComparisonServiceParameters CreateComparisonServiceParameters(List<IDbObject> dbObjects, DbDatabase targetDatabase = null)
		{
			IComparisonServiceParameters result = base.CreateComparisonServiceParameters(dbObjects, null);
			if (this.CanIncludePermissions())
			{
				// The security describer is built with the container and connection support as
				// arguments. It reads the template's database through the current command to fill
				// the source-side security for the comparison.
				IDbSecurityDescriber dbSecurityDescriber = base.Container.Resolve<IDbSecurityDescriber>(new object[]
				{
					base.Container,
					base.ConnectionSupport
				});
				result.SourceSecurity = dbSecurityDescriber.Describe(base.SchemaExportTemplate.Database, base.Command);
			}
			return result;
		}

		protected override List<string> GetSchemaGroups(IDbObject dbObject)
		{
			List<string> groups = base.GetSchemaGroups(dbObject);
			// The User and DatabaseRole groups are appended only for a Schema object, and only
			// when permissions can be included.
			if (dbObject.ObjectType == "Schema" && this.CanIncludePermissions())
			{
				groups.AddRange(new string[]
				{
					"User",
					"DatabaseRole"
				});
			}
			return groups;
		}

		protected override void OnGroupDescribeCompleted(string groupName, IList<IDbObject> dbObjectList)
		{
			base.OnGroupDescribeCompleted(groupName, dbObjectList);
			// With ExcludeDollarContained on, each described group loses every object whose name
			// contains a dollar sign. For a materialized view log, the name of its master table is
			// tested instead of the log's own name.
			if (SytaTorUtils.GetOptionValue<bool>(base.SchemaExportTemplate.Options, "ExcludeDollarContained", false))
			{
				for (int i = 0; i < dbObjectList.Count; i++)
				{
					IDbObject dbObject = dbObjectList[i];
					bool isMV = dbObject.ObjectType == "MaterializedViewLog";
					string schemaObjectName = isMV ? ((OracleMaterializedViewLog)dbObject).Master : dbObject.Name;
					if (schemaObjectName.IndexOf('$') != -1)
					{
						// Stepping i back means the item that shifts into slot i is checked too.
						// For [A$, B$, C], A$ is removed at i=0, i returns to 0, and B$ is then
						// removed as well.
						dbObjectList.RemoveAt(i--);
					}
				}
			}
		}

		/// <summary>
		/// Runs only with DisableConstraints on, after the table's rows are written. It writes the
		/// ALTER text between the original table and the disabled-key copy in the opposite
		/// direction from Pre, so the foreign keys switched off before the data come back after it.
		/// </summary>
		protected override void PostSchemaExportTableData(IDbTable dbTable)
		{
			if (SytaTorUtils.GetOptionValue<bool>(base.SchemaExportTemplate.Options, "DisableConstraints", false))
			{
				string tableFullName = (!base.SchemaExportTemplate.Options.GetValue<bool>("UseSchemaNamePrefix")) ? base.NameConverter.Validate(this.currentTable.Name, ValidateOptions.IdentifierQuoting | ValidateOptions.UseLocalName, null) : this.currentTable.FullName;
				string text = this.currentTable.GetAlterText((IDbObject)this.tableWithDisabledForeignKeys, base.SchemaExportTemplate.Options);
				// A null or empty ALTER text writes nothing, not even the two blank lines.
				if (!string.IsNullOrEmpty(text))
				{
					base.WriteSchemaExportBuffer(Environment.NewLine, false);
					base.WriteSchemaExportBuffer(Environment.NewLine, false);
					base.WriteSchemaExportBuffer(text, base.SchemaExportTemplate.Options.GetValue<bool>("FormatDdlText"));
				}
			}
		}

		protected override void PreSchemaExportTableData(IDbTable dbTable)
		{
			base.PreSchemaExportTableData(dbTable);
			// currentTable is set before the option check, so it always names the table now being
			// exported.
			this.currentTable = dbTable;
			if (SytaTorUtils.GetOptionValue<bool>(base.SchemaExportTemplate.Options, "DisableConstraints", false))
			{
				// The clone is changed, not the original. Every OracleForeignKey on the clone is
				// marked disabled, and the ALTER text from the original to the clone is written
				// before the data, with a newline on each side.
				this.tableWithDisabledForeignKeys = (OracleTable)this.currentTable.CloneTo(null);
				foreach (IOracleConstraint constr in ((DbTable)this.tableWithDisabledForeignKeys).Constraints)
				{
					if (constr is OracleForeignKey)
					{
						constr.Enabled = false;
					}
				}
				string text = ((DbObject)this.tableWithDisabledForeignKeys).GetAlterText(this.currentTable, base.SchemaExportTemplate.Options);
				if (!string.IsNullOrEmpty(text))
				{
					base.WriteSchemaExportBuffer(Environment.NewLine, false);
					base.WriteSchemaExportBuffer(text, base.SchemaExportTemplate.Options.GetValue<bool>("FormatDdlText"));
					base.WriteSchemaExportBuffer(Environment.NewLine, false);
				}
			}
		}

		protected override void PostSchemaExport()
		{
			base.PostSchemaExport();
			// With IncludeUseDatabase on, the base's closing step is followed by a PL/SQL block.
			// It reads the connected user from DUAL and sets CURRENT_SCHEMA back to it, undoing
			// the ALTER SESSION written by WriteSessionParameters.
			if (SytaTorUtils.GetOptionValue<bool>(base.SchemaExportTemplate.Options, "IncludeUseDatabase", false))
			{
				base.WriteSchemaExportBuffer(Environment.NewLine, false);
				if (SytaTorUtils.GetOptionValue<bool>(base.SchemaExportTemplate.Options, "GenerateComments", false))
				{
					base.WriteSchemaExportBuffer(OracleSR.CommentUse, false);
				}
				// The lone slash line ends the anonymous block so that Oracle script runners
				// execute it.
				base.WriteSchemaExportBuffer("DECLARE\r\n  p VARCHAR2(255);\r\nBEGIN \r\n  SELECT USER INTO p FROM DUAL;\r\n  EXECUTE IMMEDIATE 'ALTER SESSION SET CURRENT_SCHEMA = ' || p;\r\nEND;\r\n/", false);
			}
		}

		protected override object RetrieveProviderSpecificValue(IDbTable dbTable, IList<IDbColumn> columnArray, DbDataReader reader, int currentField)
		{
			// Readers are appended rather than stored by index. A column's first visit must
			// therefore come in order 0, 1, 2… for its reader to land at index currentField.
			if (this.retrieveDataMethods.Count <= currentField)
			{
				// Non-binary numbers, text, strings, ROWID and UROWID are all read as strings.
				if ((columnArray[currentField].DataType.IsNumeric && !columnArray[currentField].DataType.IsBinary) || columnArray[currentField].DataType.IsText || columnArray[currentField].DataType.IsString || columnArray[currentField].DataType.Name == "ROWID" || columnArray[currentField].DataType.Name == "UROWID")
				{
					this.retrieveDataMethods.Add(new RetrieveDataMethod(this.RetrieveAsString));
				}
				else if ((!columnArray[currentField].DataType.IsBlob && !columnArray[currentField].DataType.IsBinary) || columnArray[currentField].DataType.Name == "BFILE")
				{
					// This branch takes non-blob, non-binary types and BFILE. BFILE is wrapped in
					// a BFileName from the provider locator, unknown Oracle types give DBNull, and
					// known types get a null entry.
					if (columnArray[currentField].DataType.Name == "BFILE")
					{
						this.retrieveDataMethods.Add(new RetrieveDataMethod((locReader, locField) => (object)new BFileName((OracleBFile)locReader.GetProviderSpecificValue(locField))));
					}
					else if (!((OracleColumnType)columnArray[currentField].DataType).IsKnownType)
					{
						this.retrieveDataMethods.Add(new RetrieveDataMethod((locReader, locField) => DBNull.Value));
					}
					else
					{
						this.retrieveDataMethods.Add(null);
					}
				}
				else
				{
					// All remaining blob or binary columns go through RetrieveAsBinGetVal.
					this.retrieveDataMethods.Add(new RetrieveDataMethod(this.RetrieveAsBinGetVal));
				}
			}
			// A null is checked on every row before the cached reader runs. For a variable-length
			// column, a null still adds 4 to currentBufferSize.
			if (reader.IsDBNull(currentField))
			{
				if (this.isVarLengthColumn[currentField])
				{
					this.currentBufferSize += 4L;
				}
				return DBNull.Value;
			}
			if (this.retrieveDataMethods[currentField] != null)
			{
				return this.retrieveDataMethods[currentField](reader, currentField);
			}
			// A null cache entry falls back to the raw provider-specific value.
			return reader.GetProviderSpecificValue(currentField);
		}

		protected override long AnalyzeRowSize(IList<IDbColumn> columns)
		{
			// Estimates one row's size in bytes and rebuilds isVarLengthColumn, with one flag per
			// column in order. Unknown types count 4 bytes and are variable-length. Known types
			// get a fixed estimate from the switch. A known type not listed there, such as
			// VARCHAR2 or CLOB, adds nothing and is flagged variable-length.
			long estimateRowSize = 0L;
			this.isVarLengthColumn.Clear();
			for (int i = 0; i < columns.Count; i++)
			{
				OracleColumn col = (OracleColumn)columns[i];
				OracleColumnType type = (OracleColumnType)col.DataType;
				if (type.IsKnownType)
				{
					this.isVarLengthColumn.Add(false);
				}
				else
				{
					this.isVarLengthColumn.Add(true);
					estimateRowSize += 4L;
					continue;
				}
				// The column type converts explicitly to its type name for the switch.
				string name = (string)type;
				switch (name)
				{
					case "NUMBER":
						// A NUMBER with no precision counts 4 bytes; NUMBER(10) counts 10*2+4 =
						// 24.
						estimateRowSize += (long)(type.Precision.GetValueOrDefault() * 2 + 4);
						continue;
					case "CHAR":
					case "NCHAR":
						// CHAR(5) or NCHAR(5) counts 10, that is two bytes per character.
						estimateRowSize += (long)(type.Length * 2);
						continue;
					case "RAW":
						estimateRowSize += (long)type.Length;
						continue;
					case "FLOAT":
					case "BINARY_FLOAT":
					case "BINARY_DOUBLE":
						// FLOAT(126) counts (126+2)*2 = 256. Without a precision it counts 4.
						estimateRowSize += (long)((type.Precision.GetValueOrDefault() + 2) * 2);
						continue;
					case "DATE":
						estimateRowSize += (long)Marshal.SizeOf(typeof(OracleDate));
						continue;
					case "TIMESTAMP":
					case "TIMESTAMP WITH LOCAL TIME ZONE":
					case "TIMESTAMP WITH TIME ZONE":
						estimateRowSize += (long)Marshal.SizeOf(typeof(OracleTimeStamp));
						continue;
					case "INTERVAL YEAR TO MONTH":
						estimateRowSize += (long)Marshal.SizeOf(typeof(OracleIntervalYM));
						continue;
					case "INTERVAL DAY TO SECOND":
						estimateRowSize += (long)Marshal.SizeOf(typeof(OracleIntervalDS));
						continue;
					case "ROWID":
						estimateRowSize += 20L;
						continue;
					case "UROWID":
						estimateRowSize += 4000L;
						continue;
					case "BFILE":
						estimateRowSize += 500L;
						continue;
				}
				// Reached only by a known type missing from the switch, because every case ends in
				// continue.
				this.isVarLengthColumn[i] = true;
			}
			return estimateRowSize;
		}

		protected override void AbortReader(IDataReader reader, IDbCommandExtension command)
		{
			// An open reader is closed even when command is null or Cancel throws, because the
			// finally block also runs on the early return.
			try
			{
				if (command == null)
				{
					return;
				}
				((IDbCommand)command).Cancel();
			}
			finally
			{
				if (reader != null && !reader.IsClosed)
				{
					reader.Close();
				}
			}
		}

		protected override void WriteSessionParameters()
		{
			// The header is written in order: an optional CONNECT line, then an optional quoted
			// CURRENT_SCHEMA switch, then the start of the full script with the server
			// information.
			if (SytaTorUtils.GetOptionValue<bool>(base.SchemaExportTemplate.Options, "IncludeConnectCommand", false))
			{
				base.WriteOutputBuffer(Environment.NewLine);
				base.ScriptBuilderOutput.ProcessCustomStatement(this.GetConnectCommand(base.ConnectionSupport), 0);
			}
			if (SytaTorUtils.GetOptionValue<bool>(base.SchemaExportTemplate.Options, "IncludeUseDatabase", false))
			{
				base.WriteOutputBuffer(Environment.NewLine, false);
				base.WriteOutputBuffer(Environment.NewLine, false);
				if (SytaTorUtils.GetOptionValue<bool>(base.SchemaExportTemplate.Options, "GenerateComments", false))
				{
					base.WriteOutputBuffer(OracleSR.CommentUse, false);
				}
				// The schema name is double-quoted, so Oracle matches it case-sensitively. A
				// database of HR yields ALTER SESSION SET CURRENT_SCHEMA = "HR";
				base.WriteOutputBuffer(string.Format("ALTER SESSION SET CURRENT_SCHEMA = {0}", "\"" + base.SchemaExportTemplate.Database + "\";"), false);
			}
			base.WriteOutputBuffer(Environment.NewLine);
			base.ScriptBuilderOutput.BeginScript(ScriptType.Full, base.ConnectionSupport.ServerInformation, true);
		}

		protected override void PrepareDmlColumnInfos(IList<IDbColumn> columns)
		{
			base.PrepareDmlColumnInfos(columns);
			// CurrentDmlColumnInfos is indexed in step with columns. Only Oracle types with a
			// non-negative DataLength store it as the DataLength extended property.
			for (int i = 0; i < columns.Count; i++)
			{
				OracleColumnType odt = columns[i].DataType as OracleColumnType;
				if (odt != null && odt.DataLength >= 0)
				{
					base.CurrentDmlColumnInfos[i].ExtendedProperties["DataLength"] = odt.DataLength;
				}
			}
		}

		protected override bool HasInvisibleColumns(IEnumerable<IDbColumn> columns)
		{
			// Columns of other types are ignored. The result is true when any Oracle column is
			// hidden.
			return columns.OfType<OracleColumn>().Any((OracleColumn e) => e.IsHidden);
		}

		protected override void PrepareObjectsForComparer(List<IDbObject> initiators, List<IDbObject> dependents)
		{
			base.PrepareObjectsForComparer(initiators, dependents);
			// After the base prepares the lists, initiators are stripped of every object that
			// OracleDbObjectUtils.IsAutogenerated ties to a materialized view, materialized view
			// log or XML schema also among the initiators.
			IEnumerable<IDbObject> autogenerated = from dbObject in initiators
												   where dbObject.ObjectType == "MaterializedView" || dbObject.ObjectType == "MaterializedViewLog" || dbObject.ObjectType == "XmlSchema"
												   select dbObject;
			initiators.RemoveAll((IDbObject dbObject) => autogenerated.Any((IDbObject initiator) => OracleDbObjectUtils.IsAutogenerated(dbObject, initiator)));
		}

		private string GetConnectCommand(IDataConnectionSupport connectionSupport)
		{
			// The CONNECT line is built from the parsed connection string: the user, then
			// /password only when WritePasswordForConnectCommand is on and the model holds a
			// password, then @ and the address, then AS mode for a non-default connect mode. A
			// Direct connection as app to host db1, port 1521, SID ORCL, with no password, gives
			// CONNECT app@db1:1521/ORCL;
			OracleConnectionStringBuilder connBuilder = new OracleConnectionStringBuilder(connectionSupport.ConnectionString);
			string pass;
			if (SytaTorUtils.GetOptionValue<bool>(base.SchemaExportTemplate.Options, "WritePasswordForConnectCommand", false) && connectionSupport.DataConnectionModel.TryGetParameter<string>("Password", out pass))
			{
				pass = "/" + pass;
			}
			else
			{
				pass = string.Empty;
			}
			// In Direct mode a non-empty SID wins over the service name. Otherwise only the server
			// name is used as the address.
			string serverOrServiceString = (connBuilder.Direct && !string.IsNullOrEmpty(connBuilder.Sid)) ? connBuilder.Sid : connBuilder.ServiceName;
			string ezcaltion = connBuilder.Direct ? string.Format("{0}:{1}/{2}", connBuilder.Server, connBuilder.Port, serverOrServiceString) : connBuilder.Server;
			string role = (connBuilder.ConnectMode != OracleConnectMode.Default) ? (" AS " + connBuilder.ConnectMode.ToString()) : string.Empty;
			return "CONNECT " + connBuilder.UserId + pass + "@" + ezcaltion + role + ";";
		}

		protected override bool IsColumnValuePreFormatted(IDbColumn column)
		{
			// Numeric values are treated as already formatted, which matches
			// RetrieveProviderSpecificValue reading non-binary numbers as strings.
			return column.DataType.IsNumeric;
		}

		protected override bool IncludeColumnInSchemaExportTableData(IDbColumn source)
		{
			// A column the base would include is still skipped when it is a GENERATED ALWAYS
			// identity, since Oracle rejects explicit values for it. BY DEFAULT identities and
			// ordinary columns are kept.
			if (base.IncludeColumnInSchemaExportTableData(source))
			{
				OracleIdentityInfo info = ((OracleColumn)source).IdentityInfo;
				return info == null || info.GenerationType != OracleIdentityGenerationType.Always;
			}
			return false;
		}
	}
}
