using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Devart.Shell;
using Devart.SytaTor.DbObjects;

namespace Devart.SytaTor.Compare.Oracle
{
	/// <summary>
	/// Oracle's DDL of a schema synchronization. A new object is created with its DDL, in the
	/// schema the mapping pairs with its own (its owner's name replaced, quoted or not); a table
	/// that differs gets ALTER TABLE … ADD, MODIFY and DROP COLUMN for its columns; stored code and
	/// views are created again with CREATE OR REPLACE; another object is dropped and created. An
	/// object only on the changed side is dropped (a table with CASCADE CONSTRAINTS). Executing, an
	/// error whose text holds one of the ErrorsAsWarnings patterns (TreatErrorsAsWarnings) is
	/// passed over; PURGE RECYCLEBIN ends the script when PurgeRecycleBin asks.
	/// </summary>
	public class OracleSchemaSynchronization : SchemaSynchronization
	{
		private static readonly Regex CreateStart = new Regex(@"^\s*CREATE\s+(?!OR\s+REPLACE\b)", RegexOptions.IgnoreCase);

		private static readonly string[] ReplaceableTypes = { "View", "Function", "Procedure", "Package", "Trigger", "ObjectType", "Synonym" };

		/// <summary>
		/// The DROP keywords of the object types whose names are not them.
		/// </summary>
		private static readonly Dictionary<string, string> DropKeywords = new Dictionary<string, string> { { "ObjectType", "TYPE" }, { "MaterializedViewLog", "MATERIALIZED VIEW LOG ON" } };

		public OracleSchemaSynchronization(IStorageComparison comparison, IIocContainer container)
			: base(comparison, container)
		{
			Options = new OracleSchemaSynchronizationOptionGroup { ComparisonOptions = comparison.Options };
		}

		protected override void WriteScript(StringBuilder script)
		{
			base.WriteScript(script);
			if (GetOption<bool>("PurgeRecycleBin"))
			{
				script.AppendLine("PURGE RECYCLEBIN;");
			}
		}

		protected override IList<string> GetCreateStatements(ComparedObject obj, string schema)
		{
			string ddl = obj.Ddl ?? string.Empty;
			if (schema != null && obj.Owner != null && schema != obj.Owner)
			{
				ddl = Regex.Replace(ddl, @"(?<![\w$#""])(""?)" + Regex.Escape(obj.Owner) + @"\1\.", "${1}" + schema + "${1}.");
			}
			return SqlScriptSplitter.Split(ddl).Select(s => s.Text).ToList();
		}

		protected override IList<string> GetAlterStatements(ComparedObject from, ComparedObject to)
		{
			if (string.Equals(from.ObjectType, "Table", StringComparison.OrdinalIgnoreCase))
			{
				return GetAlterTableStatements(from, to);
			}
			IList<string> create = GetCreateStatements(from, to.Owner);
			if (ReplaceableTypes.Contains(from.ObjectType, StringComparer.OrdinalIgnoreCase))
			{
				return create.Select(s => CreateStart.Replace(s, "CREATE OR REPLACE ", 1)).ToList();
			}
			return GetDropStatements(to).Concat(create).ToList();
		}

		protected override IList<string> GetDropStatements(ComparedObject obj)
		{
			string statement = "DROP " + (DropKeywords.TryGetValue(obj.ObjectType, out string keyword) ? keyword : obj.ObjectType.ToUpperInvariant()) + " " + GetName(obj.Owner, obj.Name);
			if (string.Equals(obj.ObjectType, "Table", StringComparison.OrdinalIgnoreCase))
			{
				statement += " CASCADE CONSTRAINTS";
			}
			return new List<string> { statement };
		}

		/// <summary>
		/// ADD for the columns only in from, MODIFY for those whose type, default or NULL differ (only
		/// what differs), DROP COLUMN for those only in to.
		/// </summary>
		private IList<string> GetAlterTableStatements(ComparedObject from, ComparedObject to)
		{
			string table = "ALTER TABLE " + GetName(to.Owner, to.Name);
			var statements = new List<string>();
			foreach (DbColumn column in from.Columns)
			{
				DbColumn old = to.Columns.FirstOrDefault(c => c.Name == column.Name);
				if (old == null)
				{
					statements.Add(table + " ADD (" + Quote(column.Name) + " " + column.TypeText + GetDefault(column.DefaultValue, false) + (column.Nullable ? string.Empty : " NOT NULL") + ")");
					continue;
				}
				string change = string.Empty;
				if (!string.Equals(column.TypeText, old.TypeText, StringComparison.OrdinalIgnoreCase))
				{
					change += " " + column.TypeText;
				}
				if (!string.Equals(column.DefaultValue?.Trim(), old.DefaultValue?.Trim(), StringComparison.Ordinal))
				{
					change += GetDefault(column.DefaultValue, true);
				}
				if (column.Nullable != old.Nullable)
				{
					change += column.Nullable ? " NULL" : " NOT NULL";
				}
				if (change.Length > 0)
				{
					statements.Add(table + " MODIFY (" + Quote(column.Name) + change + ")");
				}
			}
			foreach (DbColumn column in to.Columns.Where(c => from.Columns.All(n => n.Name != c.Name)))
			{
				statements.Add(table + " DROP COLUMN " + Quote(column.Name));
			}
			return statements;
		}

		protected override bool IsWarning(Exception exception)
		{
			string[] patterns = GetOption<string[]>("ErrorsAsWarnings");
			return GetOption<bool>("TreatErrorsAsWarnings") && patterns != null && patterns.Any(p => exception.Message.IndexOf(p, StringComparison.OrdinalIgnoreCase) >= 0);
		}

		/// <summary>
		/// " DEFAULT value"; with none, " DEFAULT NULL" when a default is taken away, else nothing.
		/// </summary>
		private static string GetDefault(string defaultValue, bool removed)
		{
			if (!string.IsNullOrWhiteSpace(defaultValue))
			{
				return " DEFAULT " + defaultValue.Trim();
			}
			return removed ? " DEFAULT NULL" : string.Empty;
		}

		private string GetName(string owner, string name)
		{
			return owner != null && GetOption<bool>("UseSchemaNamePrefix") ? Quote(owner) + "." + Quote(name) : Quote(name);
		}

		private static string Quote(string name)
		{
			return "\"" + name + "\"";
		}
	}
}
