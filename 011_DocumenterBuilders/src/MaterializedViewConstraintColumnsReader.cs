/*
 * Links each column of a materialized view's unique or check constraint to that constraint. The
 * type passed to the constructor picks which kind of constraint, and with it the query name. Each
 * row finds the constraint model by its name within its table and adds a Column reference of kind
 * ReferentialConstraint.
 */
namespace DocumenterBuilders
{
    using System.Data;
    using Devart.SytaTor;
    using DT = Devart.SytaTor.DbObjectType;

    internal class MaterializedViewConstraintColumnsReader : RepositoryObjectBase
    {
        /// <summary>
        /// Every type other than UniqueKey gets the check-constraint name; the object type combines
        /// MaterializedView with the given type.
        /// </summary>
        public MaterializedViewConstraintColumnsReader(DT type)
            : base(DT.MaterializedView | type, type == DT.UniqueKey ? "Materialized View Unique Contstraint Columns" : "Materialized View Check Contstraint Columns")
        { }

        public override string GetQuery(string filter)
        {
            return this.BuildQuery(Name, filter);
        }

        public override void Read(IDataReader reader)
        {
            string tableName = reader.GetString(reader.GetOrdinal("table_name"));
            string constraintName = reader.GetString(reader.GetOrdinal("constraint_name"));
            string columnName = reader.GetString(reader.GetOrdinal("column_name"));
            IDbObjectModel parent = this.FindObjectModel(constraintName, tableName);
            this.AddReference(parent, columnName, DT.Column, DbObjectReferenceType.ReferentialConstraint);
        }
    }
}
