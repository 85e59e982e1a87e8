/*
 * Records each routine of a package as an incoming reference on the package model, without adding
 * the routine as a model of its own. A row whose package cannot be found is ignored. A routine
 * shares the Location of its package.
 */
namespace DocumenterBuilders {
  using System.Data;
  using Devart.SytaTor;
  using Devart.SytaTor.DbObjectModels;
  using Devart.SytaTor.DbObjectModels.Oracle;
  internal class PackageRoutineReader : RepositoryObjectBase {
    public PackageRoutineReader() : base(DbObjectType.Package, "Package Routines") {
    }
    public override string GetQuery(string condition) {
      return BuildQuery("Package Routines", condition);
    }
    public override void Read(IDataReader reader) {
      string packageName = reader.GetString(reader.GetOrdinal("package_name"));
      OraclePackageModel packageModel = (OraclePackageModel)(object)FindOwnerModel(packageName);
      if ((object)packageModel == null) {
        return;
      }
      int typeIndex = reader.GetOrdinal("OBJECT_TYPE");
      // A non-null OBJECT_TYPE of 0 makes a function; null or any other value makes a procedure.
      // For example, 1 gives OracleProcedureModel.
      bool isFunction = !reader.IsDBNull(typeIndex) && reader.GetInt16(typeIndex) == 0;
      string routineName = reader.GetString(reader.GetOrdinal("object_name"));
      OracleSourceObjectModel routine;
      ObjectModelName name = new ObjectModelName(Context.NameConverter, null);
      name.Parts.Add("Name", routineName);
      if (isFunction) {
        routine = new OracleFunctionModel(name, packageModel.Location);
      } else {
        routine = new OracleProcedureModel(name, packageModel.Location);
      }
      routine.Overload = reader.GetString(reader.GetOrdinal("overload"));
      routine.Parent = CreateObjectReference(packageModel.Name, packageModel.Type);
      routine.Parent.Object = packageModel;
      // The reference returned by AddObjectReference is bound to the new routine, so the package
      // reaches the routine object directly.
      AddObjectReference(packageModel, routine.Name, routine.Type, DbObjectReferenceType.IncomingReference).Object = routine;
    }
  }
}
