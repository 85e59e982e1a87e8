/*
 * Turns Oracle DML trigger objects into "DmlTrigger" documentation models. One Build overload
 * makes an empty template whose properties hold null, and the other fills the same property names
 * from a trigger. CreateTriggerModels runs a whole trigger list through the filled overload, so a
 * table builder can attach the results under its own model.
 */
using System.Collections.Generic;
using Devart.SytaTor;
using Devart.SytaTor.DbObjectModels;
using Devart.SytaTor.DbObjectModels.Oracle;
using Devart.SytaTor.Documenter;
using Devart.SytaTor.Oracle;
namespace DocumenterBuilders;

internal class DmlTriggerModelBuilder : IModelBuilder, IEmptyModelBuilder
{
	public IDocModel Build(IDocModel owner)
	{
		DocModel model = new DocModel("DmlTrigger");
		model.AddMember(new IncludableProperty("Description", null, PresentationType.String, DocumenterSR.PropertyNameDescription));
		model.AddProperty(new IncludableProperty("Type", null, PresentationType.String, DocumenterSR.PropertyNameType));
		model.AddProperty(new IncludableProperty("Event", null, PresentationType.String, OracleDocumenterSR.PropertyNameEvent));
		model.AddProperty(new IncludableProperty("WhenClause", null, PresentationType.String, OracleDocumenterSR.PropertyNameWhenClause));
		model.AddProperty(new IncludableProperty("Status", null, PresentationType.String, OracleDocumenterSR.PropertyNameStatus));
		return model;
	}

	public IDocModel Build(IDbObjectModel dbObject, IDocModel owner, BuilderContext context)
	{
		// The cast is unchecked, so any object that is not an OracleTriggerModel throws
		// InvalidCastException.
		OracleTriggerModel trigger = (OracleTriggerModel)(object)dbObject;
		DocModel model = new DocModel("DmlTrigger")
		{
			Owner = owner,
			Id = ((DbObjectModel)trigger).UID
		};
		// Name is looked up, not added, so a new DocModel must already carry a "Name" property;
		// making it visible lets the trigger name show.
		Property nameProperty = (Property)(object)model.GetProperty("Name");
		nameProperty.Value = ((DbObjectModel)trigger).Name;
		nameProperty.Visible = true;
		// The Type caption shows the trigger's Timing value.
		model.AddProperty(new IncludableProperty("Type", trigger.Timing, PresentationType.String, DocumenterSR.PropertyNameType));
		model.AddProperty(new IncludableProperty("Event", trigger.Event, PresentationType.String, OracleDocumenterSR.PropertyNameEvent));
		model.AddProperty(new IncludableProperty("WhenClause", trigger.WhenClause, PresentationType.String, OracleDocumenterSR.PropertyNameWhenClause));
		model.AddProperty(new IncludableProperty("Status", trigger.Status, PresentationType.String, OracleDocumenterSR.PropertyNameStatus));
		return model;
	}

	public void BuildDependencies(IDocModel model, IDictionary<DbObjectType, System.Collections.Generic.IEnumerable<IDocModel>> models)
	{
	}

	public IncludableList<IDocModel> CreateTriggerModels(IList<IDbObjectModel> triggers, IDocModel owner)
	{
		IncludableList<IDocModel> list = new IncludableList<IDocModel>(triggers.Count);
		// The typed foreach casts each item to TriggerModel, so a foreign item throws. Output
		// keeps input order, and an empty list gives an empty result.
		foreach (TriggerModel trigger in triggers)
		{
			// Passing a null context works because this Build overload never reads it.
			list.Add(Build(trigger, owner, null));
		}
		return list;
	}
}
