using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Devart.Shell;
using Devart.SytaTor.Compare;
using Devart.SytaTor.Data;
using Devart.SytaTor.DbObjects;

namespace Devart.SytaTor.SchemaTools
{
	/// <summary>
	/// Writes a schema's script: a header and the session's statements (WriteSessionParameters),
	/// then the DDL of the schema's objects (read from the catalog by group, GetSchemaGroups; the
	/// tables in the order of their foreign keys, which follow them), the rows of its tables as
	/// INSERTs (a COMMIT after each table and each CommitRowCount rows), the grants on its
	/// objects; the provider's export adds to it through the virtual members. The script's body
	/// goes through a buffer of items (WriteSchemaExportBuffer), written out in order as it grows
	/// (rows are counted by AnalyzeRowSize's estimate) and at the end; what goes straight to the
	/// output (WriteOutputBuffer) follows what the buffer holds.
	/// </summary>
	public abstract class SchemaExport : ISchemaExport
	{
		/// <summary>
		/// The rows of a table between two COMMITs.
		/// </summary>
		protected const int CommitRowCount = 1000;

		/// <summary>
		/// The estimated bytes of rows the buffer holds before it is written out.
		/// </summary>
		protected const long BufferSize = 1024 * 1024;

		protected List<RetrieveDataMethod> retrieveDataMethods = new List<RetrieveDataMethod>();
		protected List<bool> isVarLengthColumn = new List<bool>();
		protected long currentBufferSize;

		private readonly List<SchemaExportReaderItem> buffer = new List<SchemaExportReaderItem>();
		private TextWriter writer;
		private volatile bool aborted;
		private int position;
		private int count;

		public event EventHandler<SchemaExportProgressEventArgs> Progress;

		public event EventHandler<SchemaExportWarningEventArgs> Warning;

		public ErrorHandlingMode ErrorHandling { get; set; } = ErrorHandlingMode.Break;

		/// <summary>
		/// The provider whose container the export resolves from.
		/// </summary>
		protected abstract Guid ProviderId { get; }

		/// <summary>
		/// A table is scripted with its DML triggers (the group "Trigger" is not read then).
		/// </summary>
		protected virtual bool AddAssociatedTriggersToTables => true;

		protected SchemaExportTemplate SchemaExportTemplate { get; private set; }

		protected IDataConnectionSupport ConnectionSupport { get; private set; }

		protected IIocContainer Container { get; private set; }

		protected ISchemaObjectNameConverter NameConverter { get; private set; }

		/// <summary>
		/// The export's command, on the connection it holds while it runs.
		/// </summary>
		protected IDbCommandExtension Command { get; private set; }

		protected ScriptBuilderOutput ScriptBuilderOutput { get; private set; }

		/// <summary>
		/// The columns of the table whose rows are written (PrepareDmlColumnInfos).
		/// </summary>
		protected IList<DmlColumnInfo> CurrentDmlColumnInfos { get; private set; } = new List<DmlColumnInfo>();

		public void Export(SchemaExportTemplate template, IDataConnectionSupport connectionSupport, Stream stream)
		{
			using (var streamWriter = new StreamWriter(stream, new UTF8Encoding(false), 4096, true))
			{
				Export(template, connectionSupport, streamWriter);
			}
		}

		/// <summary>
		/// Writes the script of the template's schema (its objects chosen) on the connection.
		/// </summary>
		public void Export(SchemaExportTemplate template, IDataConnectionSupport connectionSupport, TextWriter writer)
		{
			SchemaExportTemplate = template;
			ConnectionSupport = connectionSupport;
			Container = ServiceManager.GetContainer(ProviderId);
			NameConverter = Container.Resolve<ISchemaObjectNameConverter>();
			this.writer = writer;
			buffer.Clear();
			currentBufferSize = 0;
			aborted = false;
			if (!connectionSupport.IsOpen)
			{
				connectionSupport.Open();
			}
			string database = template.Database ?? connectionSupport.Database;
			ScriptBuilderOutput = new ScriptBuilderOutput(writer, template.Options);
			IDbConnectionExtension connection = connectionSupport.LockConnection(Container.Resolve<LockConnectionContext>().SetDatabase(database));
			try
			{
				using (IDbCommandExtension command = connectionSupport.CreateCommand(null))
				{
					command.Connection = connection;
					Command = command;
					if (SytaTorUtils.GetOptionValue(template.Options, "GenerateComments", true))
					{
						WriteOutputBuffer(SytaTorUtils.GenerateScriptHeader(connectionSupport, true) + Environment.NewLine);
					}
					WriteSessionParameters();
					DbDatabase source = FindDatabase(database);
					List<IDbObject> objects = DescribeObjects(source);
					var dependents = new List<IDbObject>();
					PrepareObjectsForComparer(objects, dependents);
					IComparisonServiceParameters parameters = CreateComparisonServiceParameters(objects, null);
					List<IDbObject> ordered = Order(objects.Concat(dependents).Distinct().ToList(), source);
					List<IDbTable> tables = ordered.OfType<IDbTable>().ToList();
					count = ordered.Count + (template.IncludeData ? tables.Count : 0);
					position = 0;
					WriteDdl(ordered, parameters.Options);
					if (template.IncludeData)
					{
						foreach (IDbTable table in tables)
						{
							int written = buffer.Count;
							try
							{
								ExportTableData(table);
							}
							catch (Exception e) when (Skip(e, table.FullName))
							{
								// What the table's rows put in the buffer (and it holds yet) is left out.
								if (written <= buffer.Count)
								{
									buffer.RemoveRange(written, buffer.Count - written);
								}
							}
						}
					}
					WritePermissions(parameters.SourceSecurity ?? ordered.OfType<DbPrincipal>().ToList(), ordered, parameters.Options);
					PostSchemaExport();
					FlushSchemaExportBuffer();
					ScriptBuilderOutput.EndScript();
				}
			}
			finally
			{
				Command = null;
				connectionSupport.UnlockConnection(connection);
			}
		}

		public void Cancel()
		{
			aborted = true;
		}

		protected virtual void BeginCommit()
		{
		}

		/// <summary>
		/// Ends a transaction of rows: the buffer's EndCommit item writes COMMIT when the options
		/// include commits.
		/// </summary>
		protected virtual void EndCommit()
		{
		}

		protected virtual IComparisonServiceParameters CreateComparisonServiceParameters(List<IDbObject> dbObjects, DbDatabase targetDatabase = null)
		{
			ISchemaComparisonOptions options = (SchemaExportTemplate.Options as SchemaExportOptionGroup)?.CreateComparisonOptions() ?? SchemaExportTemplate.Options as ISchemaComparisonOptions;
			if (options == null)
			{
				var wrapped = new SchemaComparisonOptions();
				if (SchemaExportTemplate.Options != null)
				{
					wrapped.RegisterOptionGroup(SchemaExportTemplate.Options);
				}
				options = wrapped;
			}
			return new ComparisonServiceParameters(dbObjects, targetDatabase, options);
		}

		/// <summary>
		/// The groups (object types) a schema's objects are read by, in the order their DDL is
		/// written: what a table uses first, what uses tables after them.
		/// </summary>
		protected virtual List<string> GetSchemaGroups(IDbObject dbObject)
		{
			var groups = new List<string> { "Sequence", "ObjectType", "Table", "MaterializedViewLog", "Synonym", "Function", "Procedure", "Package", "View" };
			if (!AddAssociatedTriggersToTables)
			{
				groups.Add("Trigger");
			}
			return groups;
		}

		/// <summary>
		/// The objects of a group have been read; the list can be changed.
		/// </summary>
		protected virtual void OnGroupDescribeCompleted(string groupName, IList<IDbObject> dbObjectList)
		{
		}

		/// <summary>
		/// The objects read (initiators) are about to be scripted; what they take with them
		/// (dependents) can be added, or objects taken out.
		/// </summary>
		protected virtual void PrepareObjectsForComparer(List<IDbObject> initiators, List<IDbObject> dependents)
		{
		}

		protected virtual void PreSchemaExportTableData(IDbTable dbTable)
		{
		}

		protected virtual void PostSchemaExportTableData(IDbTable dbTable)
		{
		}

		/// <summary>
		/// The script's body is all written but for what is still buffered.
		/// </summary>
		protected virtual void PostSchemaExport()
		{
		}

		/// <summary>
		/// Writes the statements the script starts with, then starts its body.
		/// </summary>
		protected virtual void WriteSessionParameters()
		{
			ScriptBuilderOutput.BeginScript(ScriptType.Full, ConnectionSupport.ServerInformation, true);
		}

		/// <summary>
		/// The value of the row's field, as retrieveDataMethods reads it (a method per column,
		/// chosen on the first row); the provider chooses the methods. Here: as the reader gives it.
		/// </summary>
		protected virtual object RetrieveProviderSpecificValue(IDbTable dbTable, IList<IDbColumn> columnArray, DbDataReader reader, int currentField)
		{
			return reader.IsDBNull(currentField) ? DBNull.Value : reader.GetValue(currentField);
		}

		/// <summary>
		/// A row's estimated bytes (isVarLengthColumn set for each column); 0 here.
		/// </summary>
		protected virtual long AnalyzeRowSize(IList<IDbColumn> columns)
		{
			isVarLengthColumn.Clear();
			isVarLengthColumn.AddRange(columns.Select(c => true));
			return 0;
		}

		/// <summary>
		/// Stops reading the rows of an aborted export.
		/// </summary>
		protected virtual void AbortReader(IDataReader reader, IDbCommandExtension command)
		{
			reader?.Close();
		}

		/// <summary>
		/// Sets CurrentDmlColumnInfos to the columns whose values the INSERTs write.
		/// </summary>
		protected virtual void PrepareDmlColumnInfos(IList<IDbColumn> columns)
		{
			CurrentDmlColumnInfos = columns.Select(c => new DmlColumnInfo(c, ScriptName(c.Name))).ToList();
		}

		/// <summary>
		/// Whether a query reads the columns only by their names (some are not in SELECT *).
		/// </summary>
		protected virtual bool HasInvisibleColumns(IEnumerable<IDbColumn> columns)
		{
			return false;
		}

		/// <summary>
		/// Whether the column's values are written as retrieved (as text that needs no quotes).
		/// </summary>
		protected virtual bool IsColumnValuePreFormatted(IDbColumn column)
		{
			return false;
		}

		/// <summary>
		/// Whether the INSERTs give the column a value: not a virtual (computed) one.
		/// </summary>
		protected virtual bool IncludeColumnInSchemaExportTableData(IDbColumn source)
		{
			return !source.IsComputed;
		}

		/// <summary>
		/// The field's value as its text: a number in invariant notation, a text as it is.
		/// </summary>
		protected object RetrieveAsString(DbDataReader reader, int field)
		{
			object value = reader.GetValue(field);
			return value is IFormattable formattable && !(value is DateTime) ? formattable.ToString(null, CultureInfo.InvariantCulture) : reader.GetString(field);
		}

		/// <summary>
		/// The field's value as bytes.
		/// </summary>
		protected object RetrieveAsBinGetVal(DbDataReader reader, int field)
		{
			object value = reader.GetValue(field);
			return value as byte[] ?? (object)Convert.ToString(value, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Adds text to the script's body, formatted (ICodeFormatter) if asked.
		/// </summary>
		protected void WriteSchemaExportBuffer(string text, bool format)
		{
			if (format && Container.IsRegistered<ICodeFormatter>())
			{
				text = Container.Resolve<ICodeFormatter>().FormatText(text, SchemaExportTemplate.Options, new CodeFormatterSettings(Container, ConnectionSupport.ServerInformation));
			}
			WriteSchemaExportBuffer(new SchemaExportReaderItem(ReaderItemType.Text, text));
		}

		protected void WriteSchemaExportBuffer(SchemaExportReaderItem item)
		{
			buffer.Add(item);
		}

		/// <summary>
		/// Writes text to the output after what the buffer holds.
		/// </summary>
		protected void WriteOutputBuffer(string text)
		{
			WriteOutputBuffer(text, false);
		}

		protected void WriteOutputBuffer(string text, bool format)
		{
			FlushSchemaExportBuffer();
			if (format && Container.IsRegistered<ICodeFormatter>())
			{
				text = Container.Resolve<ICodeFormatter>().FormatText(text, SchemaExportTemplate.Options, new CodeFormatterSettings(Container, ConnectionSupport.ServerInformation));
			}
			writer.Write(text);
		}

		/// <summary>
		/// Writes what the buffer holds: its texts, a COMMIT for each EndCommit when the options
		/// include commits.
		/// </summary>
		private void FlushSchemaExportBuffer()
		{
			bool commit = SytaTorUtils.GetOptionValue(SchemaExportTemplate.Options, "IncludeCommit", true);
			foreach (SchemaExportReaderItem item in buffer)
			{
				if (item.ItemType == ReaderItemType.Text)
				{
					writer.Write(item.Value);
				}
				else if (item.ItemType == ReaderItemType.EndCommit && commit)
				{
					writer.Write("COMMIT;" + Environment.NewLine);
				}
			}
			buffer.Clear();
			currentBufferSize = 0;
		}

		private DbDatabase FindDatabase(string name)
		{
			IDbObjectManager manager = Container.Resolve<IDbObjectCache>().GetManager(ConnectionSupport);
			return manager.FindDatabase(name, null) as DbDatabase ?? throw new MessageException(string.Format(SchemaExportRes.SchemaNotFound, name));
		}

		/// <summary>
		/// The objects chosen, read from the catalog: a schema's by its groups, a folder's (an
		/// IDbObjectCollection) by its group, another as it is (a DDL object) or as its schema
		/// describes it (OracleDbObjectController).
		/// </summary>
		private List<IDbObject> DescribeObjects(DbDatabase source)
		{
			var objects = new List<IDbObject>();
			List<IDbObject> chosen = SchemaExportTemplate.Objects == null || SchemaExportTemplate.Objects.Count == 0 ? new List<IDbObject> { source } : SchemaExportTemplate.Objects.ToList();
			foreach (IDbObject dbObject in chosen)
			{
				CheckAborted();
				if (dbObject is IDatabase || dbObject is IDbObjectCollection)
				{
					var collection = dbObject as IDbObjectCollection;
					IDbObject schema = collection?.OwnerObject ?? dbObject;
					DbDatabase database = schema as DbDatabase ?? FindDatabase(schema.Name);
					List<string> groups = collection == null ? GetSchemaGroups(database) : new List<string> { collection.ItemType };
					for (int i = 0; i < groups.Count; i++)
					{
						CheckAborted();
						OnProgress(string.Format(SchemaExportRes.DescribingGroup, groups[i], database.Name), i, groups.Count);
						IList<IDbObject> list;
						try
						{
							list = database.DescribeGroup(groups[i]);
						}
						catch (Exception e) when (Skip(e, groups[i] + " " + database.Name))
						{
							continue;
						}
						OnGroupDescribeCompleted(groups[i], list);
						objects.AddRange(list);
					}
				}
				else
				{
					IDbObject described;
					try
					{
						described = DbObjectControllers.Oracle.OracleDbObjectController.Describe(dbObject);
					}
					catch (Exception e) when (Skip(e, dbObject.ObjectType + " " + dbObject.FullName))
					{
						continue;
					}
					var list = new List<IDbObject> { described };
					OnGroupDescribeCompleted(described.ObjectType, list);
					objects.AddRange(list);
				}
			}
			return objects;
		}

		/// <summary>
		/// The objects in the order their DDL is written: by group, the tables of a group after
		/// those their foreign keys refer to (of a cycle, as they come).
		/// </summary>
		private List<IDbObject> Order(List<IDbObject> objects, DbDatabase source)
		{
			List<string> groups = GetSchemaGroups(source);
			int Rank(IDbObject o) => groups.IndexOf(o.ObjectType) < 0 ? groups.Count : groups.IndexOf(o.ObjectType);
			var ordered = objects.Select((o, i) => (Object: o, Index: i)).OrderBy(p => Rank(p.Object)).ThenBy(p => p.Index).Select(p => p.Object).ToList();
			var tables = ordered.OfType<DbTable>().ToList();
			if (tables.Count < 2)
			{
				return ordered;
			}
			var sorted = new List<DbTable>();
			var visiting = new HashSet<DbTable>();
			void Visit(DbTable table)
			{
				if (sorted.Contains(table) || !visiting.Add(table))
				{
					return;
				}
				foreach (var reference in table.ReferencedTables)
				{
					DbTable referenced = tables.Find(t => t.Owner == reference.Owner && t.Name == reference.Name);
					if (referenced != null)
					{
						Visit(referenced);
					}
				}
				sorted.Add(table);
			}
			tables.ForEach(Visit);
			int first = ordered.IndexOf(tables[0]);
			ordered.RemoveAll(o => o is DbTable);
			ordered.InsertRange(first, sorted);
			return ordered;
		}

		/// <summary>
		/// Each object's create statements (a user's or role's are its grants, written after), then
		/// the tables' foreign keys.
		/// </summary>
		private void WriteDdl(List<IDbObject> objects, ISchemaComparisonOptions options)
		{
			bool format = SytaTorUtils.GetOptionValue(SchemaExportTemplate.Options, "FormatDdlText", false);
			bool comments = SytaTorUtils.GetOptionValue(SchemaExportTemplate.Options, "GenerateComments", true);
			var foreignKeys = new List<string>();
			foreach (DbObject dbObject in objects.OfType<DbObject>().Where(o => !(o is DbPrincipal)))
			{
				CheckAborted();
				OnProgress(string.Format(SchemaExportRes.WritingObject, dbObject.ObjectType, dbObject.FullName), position++, count);
				IList<string> statements;
				try
				{
					statements = dbObject.GetCreateStatements(options);
				}
				catch (Exception e) when (Skip(e, dbObject.ObjectType + " " + dbObject.FullName))
				{
					continue;
				}
				if (statements.Count == 0)
				{
					continue;
				}
				WriteSchemaExportBuffer(Environment.NewLine, false);
				if (comments)
				{
					WriteSchemaExportBuffer(string.Format(SchemaExportRes.CommentCreate, dbObject.ObjectType, dbObject.FullName) + Environment.NewLine, false);
				}
				WriteSchemaExportBuffer(DbObject.Join(statements), format);
				WriteSchemaExportBuffer(Environment.NewLine, false);
				if (dbObject is DbTable table)
				{
					foreignKeys.AddRange(table.GetForeignKeyStatements(options));
				}
			}
			if (foreignKeys.Count > 0)
			{
				WriteSchemaExportBuffer(Environment.NewLine, false);
				if (comments)
				{
					WriteSchemaExportBuffer(SchemaExportRes.CommentForeignKeys + Environment.NewLine, false);
				}
				WriteSchemaExportBuffer(DbObject.Join(foreignKeys), format);
				WriteSchemaExportBuffer(Environment.NewLine, false);
			}
		}

		/// <summary>
		/// The rows of the table as INSERTs, a COMMIT after each CommitRowCount and at the end.
		/// </summary>
		private void ExportTableData(IDbTable table)
		{
			CheckAborted();
			OnProgress(string.Format(SchemaExportRes.WritingData, table.FullName), position++, count);
			List<IDbColumn> columns = table.Columns.Where(IncludeColumnInSchemaExportTableData).ToList();
			if (columns.Count == 0)
			{
				return;
			}
			PreSchemaExportTableData(table);
			PrepareDmlColumnInfos(columns);
			long rowSize = AnalyzeRowSize(columns);
			retrieveDataMethods.Clear();
			string name = SytaTorUtils.GetOptionValue(SchemaExportTemplate.Options, "UseSchemaNamePrefix", true) ? ScriptName(table.Owner) + "." + ScriptName(table.Name) : ScriptName(table.Name);
			string columnNames = string.Join(", ", CurrentDmlColumnInfos.Select(c => c.Name));
			string insert = "INSERT INTO " + name + (SytaTorUtils.GetOptionValue(SchemaExportTemplate.Options, "IncludeColumnNames", true) ? " (" + columnNames + ")" : string.Empty) + " VALUES (";
			bool comments = SytaTorUtils.GetOptionValue(SchemaExportTemplate.Options, "GenerateComments", true);
			int rows = 0;
			// The columns are named when SELECT * would read others, or leave invisible ones out.
			bool named = HasInvisibleColumns(table.Columns) || columns.Count != table.Columns.Count;
			Command.CommandText = "SELECT " + (named ? string.Join(", ", columns.Select(c => NameConverter.Validate(c.Name, ValidateOptions.IdentifierQuoting | ValidateOptions.UseLocalName, null))) : "*")
				+ " FROM " + NameConverter.Validate(table.Owner, ValidateOptions.IdentifierQuoting | ValidateOptions.UseLocalName, null) + "."
				+ NameConverter.Validate(table.Name, ValidateOptions.IdentifierQuoting | ValidateOptions.UseLocalName, null);
			using (var reader = (DbDataReader)Command.ExecuteReader())
			{
				while (reader.Read())
				{
					if (aborted)
					{
						AbortReader(reader, Command);
						throw new OperationCanceledException();
					}
					if (rows == 0)
					{
						WriteSchemaExportBuffer(Environment.NewLine, false);
						if (comments)
						{
							WriteSchemaExportBuffer(string.Format(SchemaExportRes.CommentData, table.FullName) + Environment.NewLine, false);
						}
						BeginCommit();
					}
					else if (rows % CommitRowCount == 0)
					{
						EndCommit();
						BeginCommit();
					}
					var values = new string[columns.Count];
					for (int i = 0; i < columns.Count; i++)
					{
						values[i] = FormatValue(RetrieveProviderSpecificValue(table, columns, reader, i), columns[i]);
					}
					WriteSchemaExportBuffer(insert + string.Join(", ", values) + ");" + Environment.NewLine, false);
					rows++;
					currentBufferSize += rowSize;
					if (currentBufferSize >= BufferSize)
					{
						FlushSchemaExportBuffer();
					}
				}
			}
			if (rows > 0)
			{
				EndCommit();
			}
			PostSchemaExportTableData(table);
		}

		/// <summary>
		/// A value as an INSERT writes it: NULL, a number as it is, a text quoted, a date as
		/// TO_DATE, bytes as HEXTORAW; a value pre-formatted (IsColumnValuePreFormatted) as its
		/// text.
		/// </summary>
		private string FormatValue(object value, IDbColumn column)
		{
			if (value == null || value is DBNull)
			{
				return "NULL";
			}
			if (IsColumnValuePreFormatted(column))
			{
				return Convert.ToString(value, CultureInfo.InvariantCulture);
			}
			switch (value)
			{
				case string text:
					return "'" + text.Replace("'", "''") + "'";
				case DateTime date:
					return "TO_DATE('" + date.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "', 'YYYY-MM-DD HH24:MI:SS')";
				case byte[] bytes:
					return "HEXTORAW('" + string.Concat(bytes.Select(b => b.ToString("X2", CultureInfo.InvariantCulture))) + "')";
				case bool flag:
					return flag ? "1" : "0";
				case IFormattable number when !(value is Enum):
					return number.ToString(null, CultureInfo.InvariantCulture);
				case BFileName file:
					return file.ToString();
				default:
					return "'" + Convert.ToString(value, CultureInfo.InvariantCulture).Replace("'", "''") + "'";
			}
		}

		/// <summary>
		/// The object privileges of the principals on the objects scripted, as GRANTs.
		/// </summary>
		private void WritePermissions(IList<DbPrincipal> principals, List<IDbObject> objects, ISchemaComparisonOptions options)
		{
			if (principals == null || principals.Count == 0 || SytaTorUtils.GetOptionValue(options, "IgnorePermissions", false))
			{
				return;
			}
			var names = new HashSet<(string, string)>(objects.Select(o => (o.Owner, o.Name)));
			var statements = new List<string>();
			foreach (DbPrincipal principal in principals)
			{
				principal.Load();
				var granted = (DbPrincipal)principal.Clone();
				var none = (DbPrincipal)principal.Clone();
				for (int i = granted.ObjectPrivileges.Count - 1; i >= 0; i--)
				{
					var target = granted.ObjectPrivileges[i].DbObject as DbObjectReference;
					if (target == null || !names.Contains((target.Schema, target.Name)))
					{
						granted.ObjectPrivileges.RemoveAt(i);
					}
				}
				none.ObjectPrivileges.Clear();
				statements.AddRange(granted.GetAlterStatements(none));
			}
			if (statements.Count == 0)
			{
				return;
			}
			WriteSchemaExportBuffer(Environment.NewLine, false);
			if (SytaTorUtils.GetOptionValue(SchemaExportTemplate.Options, "GenerateComments", true))
			{
				WriteSchemaExportBuffer(SchemaExportRes.CommentPermissions + Environment.NewLine, false);
			}
			WriteSchemaExportBuffer(DbObject.Join(statements) + Environment.NewLine, false);
		}

		/// <summary>
		/// Whether the export goes on after the error (what about names), as ErrorHandling has it;
		/// Warning tells it then. A cancelled export never does.
		/// </summary>
		private bool Skip(Exception exception, string about)
		{
			if (exception is OperationCanceledException || (ErrorHandling != ErrorHandlingMode.Ignore && ErrorHandling != ErrorHandlingMode.AlwaysSkip))
			{
				return false;
			}
			Warning?.Invoke(this, new SchemaExportWarningEventArgs(string.Format(SchemaExportRes.ObjectSkipped, about, exception.Message), exception));
			return true;
		}

		/// <summary>
		/// A name as the script writes it: quoted where it needs it, or always as the options have it.
		/// </summary>
		private string ScriptName(string name)
		{
			return SytaTorUtils.GetOptionValue(SchemaExportTemplate.Options, "QuoteObjectNames", false) ? "\"" + name + "\""
				: NameConverter.Validate(name, ValidateOptions.IdentifierQuoting | ValidateOptions.UseLocalName, null);
		}

		private void CheckAborted()
		{
			if (aborted)
			{
				throw new OperationCanceledException();
			}
		}

		private void OnProgress(string text, int step, int steps)
		{
			Progress?.Invoke(this, new SchemaExportProgressEventArgs(text, step, steps));
		}
	}
}
