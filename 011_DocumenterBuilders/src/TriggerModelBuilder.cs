/*
 * Turns an Oracle trigger object into a documentation model, then links the names it stored to
 * other documentation models. The Build overload that takes only an owner produces a template with
 * the same property keys and null values. The populated Build fills those values from the trigger
 * and records the trigger target's name under SchemaName, Table and View. BuildDependencies takes
 * the map of already built models and swaps those stored names for the matching table, view or
 * database model, found in the map or along the owner chain.
 */
namespace DocumenterBuilders
{
	using Devart.SytaTor;
	using Devart.SytaTor.DbObjectModels;
	using Devart.SytaTor.DbObjectModels.Oracle;
	using Devart.SytaTor.DbObjects.Oracle;
	using Devart.SytaTor.Documenter;
	using Devart.SytaTor.Documenter.ModelBuilder;
	using Devart.SytaTor.Oracle;
	using System.Collections.Generic;

	/// <summary>
	/// Builds the "Trigger" documentation entry for an Oracle trigger. The empty template is typed
	/// "Procedure" while populated entries are typed "Trigger".
	/// </summary>
	internal class TriggerModelBuilder : Devart.SytaTor.Documenter.IModelBuilder, Devart.SytaTor.Documenter.IEmptyModelBuilder
	{
		/// <summary>
		/// Passed unchanged to ModelBuilderUtils.AddSqlScriptProperty by the populated Build; the
		/// template Build never reads it.
		/// </summary>
		private Devart.SytaTor.ITextCache textCache;

		public TriggerModelBuilder(Devart.SytaTor.ITextCache textCache)
		{
			this.textCache = textCache;
		}

		public Devart.SytaTor.Documenter.IDocModel Build(Devart.SytaTor.Documenter.IDocModel owner)
		{
			// Template entry: no Id, Name or ImageId is set and every value is null, so only keys,
			// presentation types and captions carry information. The keys must match the populated
			// Build's strings, because BuildDependencies looks properties up by those exact names.
			Devart.SytaTor.Documenter.DocModel model = new Devart.SytaTor.Documenter.DocModel("Procedure");
			model.Owner = owner;
			model.AddProperty(new Devart.SytaTor.Documenter.IncludableProperty("Enabled", null, Devart.SytaTor.Documenter.PresentationType.Text, Devart.SytaTor.Oracle.OracleDocumenterSR.PropertyNameEnabled));
			model.AddProperty(new Devart.SytaTor.Documenter.IncludableProperty("OwnerName", null, Devart.SytaTor.Documenter.PresentationType.Text, Devart.SytaTor.DocumenterSR.PropertyNameOwner));
			model.AddProperty(new Devart.SytaTor.Documenter.IncludableProperty("TriggerOn", null, Devart.SytaTor.Documenter.PresentationType.Text, Devart.SytaTor.Oracle.OracleDocumenterSR.PropertyNameTriggerOn));
			model.AddProperty(new Devart.SytaTor.Documenter.IncludableProperty("SchemaName", null, Devart.SytaTor.Documenter.PresentationType.Text, Devart.SytaTor.DocumenterSR.PropertyNameSchema));
			model.AddProperty(new Devart.SytaTor.Documenter.IncludableProperty("Table", null, Devart.SytaTor.Documenter.PresentationType.Text, Devart.SytaTor.DocumenterSR.PropertyNameTable));
			model.AddProperty(new Devart.SytaTor.Documenter.IncludableProperty("View", null, Devart.SytaTor.Documenter.PresentationType.Text, Devart.SytaTor.DocumenterSR.PropertyNameView));
			model.AddProperty(new Devart.SytaTor.Documenter.IncludableProperty("Event", null, Devart.SytaTor.Documenter.PresentationType.Text, Devart.SytaTor.Oracle.OracleDocumenterSR.PropertyNameEvent));
			model.AddProperty(new Devart.SytaTor.Documenter.IncludableProperty("ReferencingName", null, Devart.SytaTor.Documenter.PresentationType.Text, Devart.SytaTor.Oracle.OracleDocumenterSR.PropertyNameReferencingName));
			model.AddProperty(new Devart.SytaTor.Documenter.IncludableProperty("Timing", null, Devart.SytaTor.Documenter.PresentationType.Text, Devart.SytaTor.Oracle.OracleDocumenterSR.PropertyNameTiming));
			model.AddProperty(new Devart.SytaTor.Documenter.IncludableProperty("WhenClause", null, Devart.SytaTor.Documenter.PresentationType.Text, Devart.SytaTor.Oracle.OracleDocumenterSR.PropertyNameWhenClause));
			model.AddProperty(new Devart.SytaTor.Documenter.IncludableProperty("Created", null, Devart.SytaTor.Documenter.PresentationType.Text, Devart.SytaTor.DocumenterSR.PropertyNameCreated));
			model.AddProperty(new Devart.SytaTor.Documenter.IncludableProperty("LastModified", null, Devart.SytaTor.Documenter.PresentationType.Text, Devart.SytaTor.DocumenterSR.PropertyNameLastModified));
			// SqlScript and DependsOn are added as members rather than properties, through the
			// five-argument constructor with a true flag.
			model.AddMember(new Devart.SytaTor.Documenter.IncludableProperty("SqlScript", null, Devart.SytaTor.Documenter.PresentationType.SqlScript, true, Devart.SytaTor.DocumenterSR.PropertyNameSqlScript));
			model.AddMember(new Devart.SytaTor.Documenter.IncludableProperty("DependsOn", null, Devart.SytaTor.Documenter.PresentationType.DependsOn, true, Devart.SytaTor.DocumenterSR.PropertyNameDependsOn));
			return model;
		}

		public Devart.SytaTor.Documenter.IDocModel Build(Devart.SytaTor.IDbObjectModel dbObject, Devart.SytaTor.Documenter.IDocModel owner, Devart.SytaTor.Documenter.BuilderContext context)
		{
			// Direct cast: any IDbObjectModel other than OracleTriggerModel throws
			// InvalidCastException, so callers must pass only Oracle trigger models.
			Devart.SytaTor.DbObjectModels.Oracle.OracleTriggerModel trigger = (Devart.SytaTor.DbObjectModels.Oracle.OracleTriggerModel)dbObject;
			Devart.SytaTor.Documenter.DocModel model = new Devart.SytaTor.Documenter.DocModel("Trigger");
			model.Id = trigger.UID;
			model.ImageId = 1029;
			model.Name = trigger.Name;
			model.Owner = owner;
			model.AddProperty(new Devart.SytaTor.Documenter.IncludableProperty("Enabled", trigger.Enabled, Devart.SytaTor.Documenter.PresentationType.Text, Devart.SytaTor.Oracle.OracleDocumenterSR.PropertyNameEnabled));
			// OwnerName stores the owner documentation model itself, not its name string.
			model.AddProperty(new Devart.SytaTor.Documenter.IncludableProperty("OwnerName", owner, Devart.SytaTor.Documenter.PresentationType.Text, Devart.SytaTor.DocumenterSR.PropertyNameOwner));
			model.AddProperty(new Devart.SytaTor.Documenter.IncludableProperty("TriggerOn", trigger.TriggerOn, Devart.SytaTor.Documenter.PresentationType.Text, Devart.SytaTor.Oracle.OracleDocumenterSR.PropertyNameTriggerOn));
			// The target reference decides which of SchemaName, Table and View gets a true flag.
			// The three comparisons test different object types, so at most one is true, and none
			// is if the trigger sits on some other kind of object. All three still receive the
			// target's name as their value.
			Devart.SytaTor.IDbObjectReference target = trigger.Target;
			model.AddProperty(new Devart.SytaTor.Documenter.IncludableProperty("SchemaName", trigger.Target.Name, Devart.SytaTor.Documenter.PresentationType.Text, target.ObjectType == Devart.SytaTor.DbObjectType.Database, Devart.SytaTor.DocumenterSR.PropertyNameSchema));
			model.AddProperty(new Devart.SytaTor.Documenter.IncludableProperty("Table", target.Name, Devart.SytaTor.Documenter.PresentationType.Text, target.ObjectType == Devart.SytaTor.DbObjectType.Table, Devart.SytaTor.DocumenterSR.PropertyNameTable));
			model.AddProperty(new Devart.SytaTor.Documenter.IncludableProperty("View", target.Name, Devart.SytaTor.Documenter.PresentationType.Text, target.ObjectType == Devart.SytaTor.DbObjectType.View, Devart.SytaTor.DocumenterSR.PropertyNameView));
			model.AddProperty(new Devart.SytaTor.Documenter.IncludableProperty("Event", trigger.Event, Devart.SytaTor.Documenter.PresentationType.Text, Devart.SytaTor.Oracle.OracleDocumenterSR.PropertyNameEvent));
			// ReferencingName shares the Table condition, so it is flagged only for triggers on
			// tables, not on views or databases.
			model.AddProperty(new Devart.SytaTor.Documenter.IncludableProperty("ReferencingName", trigger.ReferencingName, Devart.SytaTor.Documenter.PresentationType.Text, target.ObjectType == Devart.SytaTor.DbObjectType.Table, Devart.SytaTor.Oracle.OracleDocumenterSR.PropertyNameReferencingName));
			model.AddProperty(new Devart.SytaTor.Documenter.IncludableProperty("Timing", trigger.Timing, Devart.SytaTor.Documenter.PresentationType.Text, Devart.SytaTor.Oracle.OracleDocumenterSR.PropertyNameTiming));
			model.AddProperty(new Devart.SytaTor.Documenter.IncludableProperty("WhenClause", trigger.WhenClause, Devart.SytaTor.Documenter.PresentationType.Text, Devart.SytaTor.Oracle.OracleDocumenterSR.PropertyNameWhenClause));
			model.AddProperty(new Devart.SytaTor.Documenter.IncludableProperty("Created", trigger.Created, Devart.SytaTor.Documenter.PresentationType.Text, Devart.SytaTor.DocumenterSR.PropertyNameCreated));
			model.AddProperty(new Devart.SytaTor.Documenter.IncludableProperty("LastModified", trigger.LastModified, Devart.SytaTor.Documenter.PresentationType.Text, Devart.SytaTor.DocumenterSR.PropertyNameLastModified));
			// Adds the SQL script member from the context's container and connection support; what
			// it contains is decided inside ModelBuilderUtils.
			Devart.SytaTor.Documenter.ModelBuilder.ModelBuilderUtils.AddSqlScriptProperty(context.Container, context.ConnectionSupport, textCache, trigger, model);
			return model;
		}

		/// <summary>
		/// Resolves the names stored by the populated Build into documentation models. Each value
		/// is read with a string cast, so the model must come from that Build. Once a name has been
		/// replaced by a model, a second pass would find a DocModel where a string is expected and
		/// throw.
		/// </summary>
		public void BuildDependencies(Devart.SytaTor.Documenter.IDocModel model, System.Collections.Generic.IDictionary<Devart.SytaTor.DbObjectType, System.Collections.Generic.IEnumerable<Devart.SytaTor.Documenter.IDocModel>> objectsByType)
		{
			// Table step: objectsByType is indexed directly, so a map with no Table entry throws
			// KeyNotFoundException whenever this property is visible. Names are compared with
			// ordinal, case-sensitive equality and the first match wins; with no match the value
			// stays the plain name string.
			Devart.SytaTor.Documenter.IProperty property = model.GetProperty("Table");
			if (property.Visible)
			{
				string tableName = (string)property.Value;
				foreach (Devart.SytaTor.Documenter.DocModel table in objectsByType[Devart.SytaTor.DbObjectType.Table])
				{
					if (table.Name == tableName)
					{
						property.Value = table;
						break;
					}
				}
			}

			// Same lookup against the View list, with the same behaviour for a missing key or a
			// missing match.
			property = model.GetProperty("View");
			if (property.Visible)
			{
				string viewName = (string)property.Value;
				foreach (Devart.SytaTor.Documenter.DocModel view in objectsByType[Devart.SytaTor.DbObjectType.View])
				{
					if (view.Name == viewName)
					{
						property.Value = view;
						break;
					}
				}
			}

			property = model.GetProperty("SchemaName");
			if (property.Visible)
			{
				string schemaName = (string)property.Value;
				// Climbs the Owner chain to the nearest ancestor whose ObjectType is "Database",
				// for example from the trigger through its folder to database HR; with no such
				// ancestor the value is left as the name.
				Devart.SytaTor.Documenter.IDocModel database = model.Owner;
				while (database != null && database.ObjectType != "Database")
				{
					database = database.Owner;
				}

				if (database != null)
				{
					// If the stored name equals that database's name, the trigger targets its own
					// database and that model becomes the value.
					if (database.Name == schemaName)
					{
						property.Value = database;
						return;
					}
					else
					{
						// Otherwise the target is another database: when the nearest database's
						// owner is a model collection, it is scanned for a sibling of type
						// Database with that name, e.g. stored SALES found next to HR. If the
						// owner is not a collection or no sibling matches, the value stays the
						// name string.
						Devart.SytaTor.Documenter.IDocModelCollection collection = database.Owner as Devart.SytaTor.Documenter.IDocModelCollection;
						if (collection != null)
						{
							foreach (Devart.SytaTor.Documenter.IDocModel item in collection.Objects)
							{
								if (item.ObjectType == "Database" && item.Name == schemaName)
								{
									property.Value = item;
									return;
								}
							}
						}
					}
				}
			}
		}
	}
}
