using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using Devart.Shell;
using Devart.SytaTor.Data;

namespace Devart.SytaTor.DataImport
{
	/// <summary>
	/// Inserts a CSV file's rows (a header line of the columns' names, then a line a row; a quoted
	/// value may hold separators, quotes doubled and line breaks) into a table, an INSERT with bind
	/// variables a row, in one transaction; an empty value is NULL.
	/// </summary>
	public class DataImporter
	{
		private readonly IDataConnectionSupport connectionSupport;

		public DataImporter(IDataConnectionSupport connectionSupport)
		{
			this.connectionSupport = connectionSupport;
		}

		public string TableName { get; set; }

		/// <summary>
		/// Reads fileName into the table; returns how many rows were inserted.
		/// </summary>
		public int Import(string fileName)
		{
			List<List<string>> lines = ReadCsv(File.ReadAllText(fileName, Encoding.UTF8));
			if (lines.Count == 0)
			{
				return 0;
			}
			List<string> columns = lines[0];
			IIocContainer container = ServiceManager.GetContainer(connectionSupport.Provider);
			IDbConnectionExtension connection = connectionSupport.LockConnection(container.Resolve<LockConnectionContext>().SetDatabase(connectionSupport));
			try
			{
				using (IDbTransaction transaction = connection.BeginTransaction(IsolationLevel.ReadCommitted))
				using (IDbCommandExtension command = connectionSupport.CreateCommand("INSERT INTO " + TableName + " (" + string.Join(", ", columns) + ") VALUES ("
					+ string.Join(", ", columns.Select((c, i) => ":p" + i)) + ")"))
				{
					command.Connection = connection;
					command.Transaction = transaction;
					for (int i = 0; i < columns.Count; i++)
					{
						IDbDataParameter parameter = command.CreateParameter();
						parameter.ParameterName = "p" + i;
						command.Parameters.Add(parameter);
					}
					int rows = 0;
					foreach (List<string> values in lines.Skip(1))
					{
						for (int i = 0; i < columns.Count; i++)
						{
							((IDbDataParameter)command.Parameters[i]).Value = i < values.Count && values[i].Length > 0 ? (object)values[i] : DBNull.Value;
						}
						command.ExecuteNonQuery();
						rows++;
					}
					transaction.Commit();
					return rows;
				}
			}
			finally
			{
				connectionSupport.UnlockConnection(connection);
			}
		}

		/// <summary>
		/// The lines of a CSV text, each as its values.
		/// </summary>
		private static List<List<string>> ReadCsv(string text)
		{
			var lines = new List<List<string>>();
			var values = new List<string>();
			var value = new StringBuilder();
			bool quoted = false;
			for (int i = 0; i < text.Length; i++)
			{
				char c = text[i];
				if (quoted)
				{
					if (c == '"' && i + 1 < text.Length && text[i + 1] == '"')
					{
						value.Append('"');
						i++;
					}
					else if (c == '"')
					{
						quoted = false;
					}
					else
					{
						value.Append(c);
					}
				}
				else if (c == '"')
				{
					quoted = true;
				}
				else if (c == ',')
				{
					values.Add(value.ToString());
					value.Clear();
				}
				else if (c == '\n' || c == '\r')
				{
					if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n')
					{
						i++;
					}
					values.Add(value.ToString());
					value.Clear();
					lines.Add(values);
					values = new List<string>();
				}
				else
				{
					value.Append(c);
				}
			}
			if (value.Length > 0 || values.Count > 0)
			{
				values.Add(value.ToString());
				lines.Add(values);
			}
			return lines;
		}
	}
}
