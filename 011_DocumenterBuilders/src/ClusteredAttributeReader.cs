/*
 * Reads Oracle attribute-clustering settings into the AttributeClusteredClause of each owning
 * table. One class serves three queries, chosen by the name passed to the constructor, and Read
 * dispatches on that name. Each handler uses a do/while loop, so it starts on the row the caller
 * has already positioned and then consumes every remaining row itself through reader.Read().
 * Ordering entries are grouped by the groupid column, and join entries by a key derived from the
 * dimension's owner and name. Both dictionaries are created on the first row that needs them.
 */
namespace DocumenterBuilders
{
    using System.Collections.Generic;
    using System.Data;
    using Devart.SytaTor.DbObjectModels.Oracle;
    using DT = Devart.SytaTor.DbObjectType;

    internal class ClusteredAttributeReader : RepositoryObjectBase
    {
        /// <summary>
        /// The name labels the reader and also picks both the query passed to BuildQuery and the
        /// handler chosen in Read.
        /// </summary>
        public ClusteredAttributeReader(string name)
            : base(DT.Table, name)
        { }

        public override string GetQuery(string filter)
        {
            return this.BuildQuery(Name, filter);
        }

        public override void Read(IDataReader reader)
        {
            // Matching is exact and case-sensitive; a name not listed here reads nothing from the
            // row.
            switch (Name)
            {
                case "AttributeClustered":
                    TableAttributeClusters(reader);
                    break;
                case "AttributeClusteredOrders":
                    TableAttributeClusteredOrders(reader);
                    break;
                case "AttributeClusteredJoins":
                    TableAttributeClusteredJoins(reader);
                    break;
            }
        }

        /// <summary>
        /// Each row overwrites the clause values for its table, so if a table appears in several
        /// rows the last one wins; the three flags are true only for an exact uppercase "YES".
        /// </summary>
        private void TableAttributeClusters(IDataReader reader)
        {
            do
            {
                var table = (OracleTableModel)this.FindOwnerModel(reader.GetString(reader.GetOrdinal("table_name")));
                table.AttributeClusteredClause.AttributeClusteredType = reader.GetString(reader.GetOrdinal("clustering_type"));
                table.AttributeClusteredClause.IsLoad = reader.GetString(reader.GetOrdinal("on_load")) == "YES";
                table.AttributeClusteredClause.IsDatamovement = reader.GetString(reader.GetOrdinal("on_datamovement")) == "YES";
                table.AttributeClusteredClause.IsWithZonemap = reader.GetString(reader.GetOrdinal("with_zonemap")) == "YES";
            } while (reader.Read());
        }

        private void TableAttributeClusteredOrders(IDataReader reader)
        {
            do
            {
                var table = (OracleTableModel)this.FindOwnerModel(reader.GetString(reader.GetOrdinal("table_name")));

                // The dictionary is created on the first row for a table and reused for that
                // table's later rows.
                if (table.AttributeClusteredClause.AttributeClusteredOrders == null)
                {
                    table.AttributeClusteredClause.AttributeClusteredOrders =
                        new Dictionary<int, List<OracleAttributeClusteredOrderOptions>>();
                }

                var collection = table.AttributeClusteredClause.AttributeClusteredOrders;

                // Rows sharing a groupid collect into one list in read order, for example two rows
                // with groupid 1 and positions 1 and 2 give one list of two entries.
                int groupId = reader.GetInt32(reader.GetOrdinal("groupid"));

                if (!collection.ContainsKey(groupId))
                {
                    collection.Add(groupId, new List<OracleAttributeClusteredOrderOptions>());
                }

                var item = new OracleAttributeClusteredOrderOptions
                {
                    Position = reader.GetInt32(reader.GetOrdinal("position")),
                    DetailColumn = this.CreateReference(
                            reader.GetString(reader.GetOrdinal("detail_column")),
                            DT.Column, 0)
                };

                // The column reference is chained to its table (detail_name), and that table to
                // its owner schema, which is expressed as a Database reference.
                item.DetailColumn.Parent = this.CreateReference(
                        reader.GetString(reader.GetOrdinal("detail_name")),
                        DT.Table, 0);

                item.DetailColumn.Parent.Parent = this.CreateReference(
                        reader.GetString(reader.GetOrdinal("detail_owner")),
                        DT.Database, 0);

                collection[groupId].Add(item);
            } while (reader.Read());
        }

        private void TableAttributeClusteredJoins(IDataReader reader)
        {
            do
            {
                var table = (OracleTableModel)this.FindOwnerModel(reader.GetString(reader.GetOrdinal("table_name")));

                if (table.AttributeClusteredClause.AttributeClusteredJoins == null)
                {
                    table.AttributeClusteredClause.AttributeClusteredJoins =
                        new Dictionary<int, List<OracleAttributeClusteredJoinOptions>>();
                }

                var collection = table.AttributeClusteredClause.AttributeClusteredJoins;

                string dimensionOwner = reader.GetString(reader.GetOrdinal("dimension_owner"));
                string dimensionName = reader.GetString(reader.GetOrdinal("dimension_name"));
                // Rows with the same owner and dimension name, for example "SALES" and "REGIONS"
                // giving "SALES.REGIONS", produce the same key within a run and so land in one
                // list.
                int dictionaryKey = (dimensionOwner + "." + dimensionName).GetHashCode();

                if (!collection.ContainsKey(dictionaryKey))
                {
                    collection.Add(dictionaryKey, new List<OracleAttributeClusteredJoinOptions>());
                }

                // The dimension is referenced as a Table; the left column comes from the tab1
                // columns and the right column from the tab2 columns.
                var item = new OracleAttributeClusteredJoinOptions
                {
                    Dimension = this.CreateReference(dimensionName, DT.Table, 0),
                    RightColumn = this.CreateReference(reader.GetString(reader.GetOrdinal("tab2_column")), DT.Column, 0),
                    LeftColumn = this.CreateReference(reader.GetString(reader.GetOrdinal("tab1_column")), DT.Column, 0)
                };

                // Each reference gets its parents here: the dimension's parent is its owner
                // schema, and each column's parent is its table, whose parent is that table's
                // owner.
                item.Dimension.Parent = this.CreateReference(dimensionOwner, DT.Database, 0);
                item.RightColumn.Parent = this.CreateReference(reader.GetString(reader.GetOrdinal("tab2_name")), DT.Table, 0);
                item.RightColumn.Parent.Parent = this.CreateReference(reader.GetString(reader.GetOrdinal("tab2_owner")), DT.Database, 0);
                item.LeftColumn.Parent = this.CreateReference(reader.GetString(reader.GetOrdinal("tab1_name")), DT.Table, 0);
                item.LeftColumn.Parent.Parent = this.CreateReference(reader.GetString(reader.GetOrdinal("tab1_owner")), DT.Database, 0);

                collection[dictionaryKey].Add(item);
            } while (reader.Read());
        }
    }
}
