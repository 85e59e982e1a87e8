/*
 * Writes an edited description back to the database as a COMMENT ON statement for a table, view,
 * materialized view or column. Save gets the Oracle provider's name converter to build and
 * validate the qualified object name, then runs the SQL from GetCommentTemplate.
 */
using Devart.SytaTor;
using Devart.SytaTor.Documenter;
using Devart.SytaTor.Utils;
using Devart.Shell;
using System;

namespace DocumenterBuilders
{
	internal class DescriptionSaver : IDescriptionSaveController
	{
		public void Save(IDataConnection connection, IDocModel model, string description)
		{
			var converter = ServiceManager.GetContainer(Devart.SytaTor.Constants.OracleProviderId).Resolve<ISchemaObjectNameConverter>();
			// A column gets a three-part name: the name three Owner steps up, its parent's name,
			// and its own name. Other objects get two parts: the name two Owner steps up and their
			// own name.
			string objectName = model.ObjectType == "Column"
				? converter.Validate(converter.Build(new[] { model.Owner.Owner.Owner.Name, model.Owner.Name, model.Name }), null)
				: converter.Validate(converter.Build(new[] { model.Owner.Owner.Name, model.Name }), null);
			// Single quotes are doubled so the text stays inside the quoted literal, e.g. It's
			// becomes It''s; a null description is saved as an empty comment.
			string escapedDescription = (description ?? string.Empty).Replace("'", "''");
			string sql = string.Format(GetCommentTemplate(model), objectName, escapedDescription);
			QueryHelper.ExecuteNonQuery(connection.ConnectionSupport, sql, null);
		}

		private string GetCommentTemplate(IDocModel model)
		{
			switch (model.ObjectType)
			{
				case "Table":
				case "View":
					return "COMMENT ON TABLE {0} IS '{1}'";
				case "MaterializedView":
					return "COMMENT ON MATERIALIZED VIEW {0} IS '{1}'";
				case "Column":
					return "COMMENT ON COLUMN {0} IS '{1}'";
				default:
					// Any other ObjectType throws, so Save only works for these four types.
					throw new NotImplementedException();
			}
		}
	}
}
