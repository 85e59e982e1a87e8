/*
 * Builds, once in its constructor, the fixed hierarchy of declaration kinds below a Database root,
 * recording which kinds may appear inside which as parent and child TypesTreeNode entries. Each
 * node is keyed by a BitSet. Split is used to walk the single kinds of a combined set such as
 * Routine or PackageLevelObjects, so that each kind gets its own node. A separate static set lists
 * every kind that acts as a row source. IsTableSource tests declarations against it, and the set
 * is also exposed through IServerTypesTree.
 */
using Devart.Shell.Common;

namespace Devart.SytaTor.DeclarationRepository
{
	/// <summary>
	/// The Oracle server's kinds: a schema holds schema-level objects; tables and views hold
	/// columns, packages and types their members, routines their parameters.
	/// </summary>
	public class TypesTree : IServerTypesTree
	{
		/// <summary>
		/// Wider than the table kinds placed in the tree: it also covers CTE tables, table
		/// variables, unnamed queries and table-valued functions, none of which get a node below.
		/// </summary>
		public static readonly BitSet TableSourceTypes = DeclarationType.Table | DeclarationType.View | DeclarationType.MaterializedView
			| DeclarationType.CteTable | DeclarationType.TableVariable | DeclarationType.UnnamedQuery | DeclarationType.TableValuedFunction;

		public TypesTree()
		{
			Root = new TypesTreeNode(DeclarationType.Database);
			foreach (BitSet tableSource in new[] { DeclarationType.Table, DeclarationType.View, DeclarationType.MaterializedView })
			{
				// Add returns the node just added, so the new table-source node can take its own
				// children.
				TypesTreeNode node = Root.Add(new TypesTreeNode(tableSource));
				node.Add(new TypesTreeNode(DeclarationType.Column));
				// Only tables get a ForeignKey child; views and materialized views hold columns
				// alone.
				if (tableSource == DeclarationType.Table)
				{
					node.Add(new TypesTreeNode(DeclarationType.ForeignKey));
				}
			}
			foreach (BitSet package in new[] { DeclarationType.Package, DeclarationType.PackageBody })
			{
				TypesTreeNode node = Root.Add(new TypesTreeNode(package));
				foreach (BitSet member in DeclarationType.PackageLevelObjects.Split())
				{
					TypesTreeNode child = node.Add(new TypesTreeNode(member));
					// Routine kinds among the package members get a Parameter child, like the
					// standalone routines added next.
					if (DeclarationType.Routine.Contains(member))
					{
						child.Add(new TypesTreeNode(DeclarationType.Parameter));
					}
				}
			}
			foreach (BitSet routine in DeclarationType.Routine.Split())
			{
				// Each standalone routine kind sits directly under the root with one Parameter
				// child, chained through the node that Add returns.
				Root.Add(new TypesTreeNode(routine)).Add(new TypesTreeNode(DeclarationType.Parameter));
			}
			TypesTreeNode objectType = Root.Add(new TypesTreeNode(DeclarationType.ObjectType));
			// Variable is the only child kind of an object type.
			objectType.Add(new TypesTreeNode(DeclarationType.Variable));
			foreach (BitSet single in new[] { DeclarationType.CollectionType, DeclarationType.Synonym, DeclarationType.Sequence, DeclarationType.Trigger,
				DeclarationType.DatabaseLink })
			{
				// These kinds are leaves with no child kinds.
				Root.Add(new TypesTreeNode(single));
			}
		}

		BitSet IServerTypesTree.TableSourceTypes => TableSourceTypes;

		public TypesTreeNode Root { get; }

		/// <summary>
		/// True for a declaration with columns (a table, a view, a query).
		/// </summary>
		public static bool IsTableSource(IDeclaration declaration)
		{
			// A bitwise AND with the table source set, so any shared bit counts: a declaration
			// typed with several kinds matches if one of them is a table source. A null
			// declaration gives false instead of throwing.
			return declaration != null && (declaration.Type & TableSourceTypes) != 0;
		}
	}
}
