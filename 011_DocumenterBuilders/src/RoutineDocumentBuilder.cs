/*
 * Builds Procedure or Function doc models for each routine reference a package lists in
 * ProcAndFunc, each owned by the given doc model and carrying its overload number.
 */
using System.Linq;
using Devart.SytaTor;
using Devart.SytaTor.DbObjectModels.Oracle;
using Devart.SytaTor.Documenter;
using Devart.SytaTor.Oracle;

namespace DocumenterBuilders
{
	internal class RoutineDocumentBuilder
	{
		public IDocModel BuildRoutineModel(OraclePackageModel modelParent, IDbObjectReference member, IDocModel owner)
		{
			// Any routine type other than Procedure is documented as a Function.
			string propertyValue = ((member.ObjectType == Devart.SytaTor.DbObjectType.Procedure) ? "Procedure" : "Function");
			DocModel docModel = new DocModel(propertyValue);
			// The "Name" property already exists on a new DocModel; it is filled in and made
			// visible.
			Property property = (Property)docModel.GetProperty("Name");
			property.Value = member.Name;
			property.Visible = true;
			docModel.Owner = owner;
			docModel.AddProperty((IProperty)new IncludableProperty("Type", propertyValue, PresentationType.Text, DocumenterSR.PropertyNameDataType));
			// The reference must be resolved, since its object is cast to a source model to read
			// the overload that tells same-named routines apart.
			OracleSourceObjectModel oracleSourceObjectModel = (OracleSourceObjectModel)member.Object;
			docModel.AddProperty((IProperty)new IncludableProperty("Overload", oracleSourceObjectModel.Overload, PresentationType.Text, OracleDocumenterSR.PropertyNameOverload));
			return docModel;
		}

		public IncludableList<IDocModel> BuildRoutineModels(OraclePackageModel modelParent, IDocModel owner)
		{
			IncludableList<IDocModel> includableList = new IncludableList<IDocModel>(((System.Collections.Generic.IEnumerable<IDbObjectReference>)modelParent.ProcAndFunc).Count());
			foreach (IDbObjectReference item in modelParent.ProcAndFunc)
			{
				((System.Collections.Generic.List<IDocModel>)includableList).Add(BuildRoutineModel(modelParent, item, owner));
			}
			return includableList;
		}
	}
}
