/*
 * Registers Oracle-specific completion priority tables, one per code context, in the base
 * manager's contextPriorities map. The constructor builds each table from an ordered list of
 * declaration types with the private helpers. Some contexts share one dictionary instance rather
 * than separate copies. The Global context takes the base class's general priorities unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Devart.SytaTor;
using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.SqlComplete;
using Devart.SytaTor.SqlComplete.Core.Features.MemberList;
using Devart.Shell.Common;

namespace Devart.SytaTor.SqlComplete.Core.Oracle
{
    /// <summary>
    /// Behaviour comes only from the contents of contextPriorities after construction; no members
    /// are overridden here.
    /// </summary>
    internal class OracleDeclarationsPriorityManager : DeclarationsPriorityManager
    {
        public OracleDeclarationsPriorityManager()
        {
            // The same dictionary instance is stored for Local, FieldName and CustomDeclaration,
            // so any later change to one of those entries shows up in all three.
            var declarationTypes = GetLocalPriorities();
            base.contextPriorities[CodeContexts.Local] = declarationTypes;
            // Global is the only context here filled from the base class's general table instead
            // of an Oracle list.
            base.contextPriorities[CodeContexts.Global] = base.GetGeneralPriorities();
            base.contextPriorities[CodeContexts.FieldName] = declarationTypes;
            base.contextPriorities[CodeContexts.CustomDeclaration] = declarationTypes;
            // ProgramDataType and ExceptionName share this one instance, which holds only
            // Exception and Package.
            var declarationTypes1 = GetExceptionPriorities();
            base.contextPriorities[CodeContexts.ProgramDataType] = declarationTypes1;
            base.contextPriorities[CodeContexts.ExceptionName] = declarationTypes1;
            base.contextPriorities[CodeContexts.Cursor] = GetCursorPriorities();
            // Cursor and ArgumentName each get their own table, built fresh by their helpers.
            base.contextPriorities[CodeContexts.ArgumentName] = GetArgumentPriorities();
        }

        /// <summary>
        /// This is the longest list here, covering columns, aliases, schema objects, security
        /// principals, data types and built-ins. Its order is the only ranking input passed to
        /// GetPrioritiesFromList, so inserting or moving an entry changes the resulting table.
        /// </summary>
        private Dictionary<BitSet, int> GetCursorPriorities()
        {
            var bitSets = new List<BitSet>()
			{
				DeclarationType.NamedNotation,
				DeclarationType.JoinCondition,
				DeclarationType.JoinClause,
				DeclarationType.Variable,
				DeclarationType.Constant,
				DeclarationType.Parameter,
				DeclarationType.CteTable,
				DeclarationType.ColumnAlias,
				DeclarationType.Alias,
				DeclarationType.DmlAlias,
				DeclarationType.ColumnPrefix,
				DeclarationType.Column,
				DeclarationType.ColumnKeyword,
				DeclarationType.Cursor,
				DeclarationType.CursorVariable,
				DeclarationType.CursorParameter,
				DeclarationType.ForeignKey,
				DeclarationType.Index,
				DeclarationType.Statistic,
				DeclarationType.TableVariable,
				DeclarationType.Table,
				DeclarationType.View,
				DeclarationType.MaterializedView,
				DeclarationType.Function,
				DeclarationType.Package,
				DeclarationType.Procedure,
				DeclarationType.TableValuedFunction,
				DeclarationType.Trigger,
				DeclarationType.XmlSchemaCollection,
				DeclarationType.Queue,
				DeclarationType.UserDataType,
				DeclarationType.UserTableType,
				DeclarationType.ObjectType,
				DeclarationType.CollectionType,
				DeclarationType.ClrDataType,
				DeclarationType.Event,
				DeclarationType.Rule,
				DeclarationType.User,
				DeclarationType.Role,
				DeclarationType.ApplicationRole,
				DeclarationType.Assembly,
				DeclarationType.ClrClass,
				DeclarationType.ClrMethod,
				DeclarationType.Sequence,
				DeclarationType.SystemDataType,
				DeclarationType.Sql92DataType,
				DeclarationType.Synonym,
				DeclarationType.MappedStoredRoutine,
				DeclarationType.Schema,
				DeclarationType.Database,
				DeclarationType.Charset,
				DeclarationType.LinkedServer,
				DeclarationType.BuiltInFunction,
				DeclarationType.BuiltInTableFunction,
				DeclarationType.SystemVariablesModifier,
				DeclarationType.SystemVariable,
				DeclarationType.MacrosVariable
			};
            // Converts the ordered list into a map keyed by each declaration-type BitSet.
            return base.GetPrioritiesFromList(bitSets);
        }

        /// <summary>
        /// Data-type kinds (user, object, record, collection, cursor, system, SQL-92, super type)
        /// come first. Variables, parameters, columns and schema objects follow them.
        /// </summary>
        private Dictionary<BitSet, int> GetLocalPriorities()
        {
            var bitSets = new List<BitSet>()
			{
				DeclarationType.UserDataType,
                DeclarationType.ObjectType,
				DeclarationType.Record,
				DeclarationType.CollectionType,
				DeclarationType.CursorDataType,
				DeclarationType.SystemDataType,
				DeclarationType.Sql92DataType,
				DeclarationType.SystemSuperType,
				DeclarationType.Variable,
				DeclarationType.Parameter,
				DeclarationType.Column,
				DeclarationType.Table,
				DeclarationType.View,
				DeclarationType.MaterializedView,
				DeclarationType.Cursor,
				DeclarationType.Package,
				DeclarationType.Synonym,
				DeclarationType.Database
            };
            return base.GetPrioritiesFromList(bitSets);
        }

        /// <summary>
        /// Only two kinds are listed, so for the two contexts that use this table, other
        /// declaration types get no entry in it.
        /// </summary>
        private Dictionary<BitSet, int> GetExceptionPriorities()
        {
            var bitSets = new List<BitSet>()
			{
				DeclarationType.Exception,
				DeclarationType.Package
			};
            return base.GetPrioritiesFromList(bitSets);
        }

        /// <summary>
        /// Starts with NamedNotation, variables, parameters and columns, then callables and
        /// containers. Built-in procedures and functions come last.
        /// </summary>
        private Dictionary<BitSet, int> GetArgumentPriorities()
        {
            var bitSets = new List<BitSet>()
			{
				DeclarationType.NamedNotation,
				DeclarationType.Variable,
				DeclarationType.Parameter,
				DeclarationType.Column,
				DeclarationType.Procedure,
				DeclarationType.Function,
				DeclarationType.Package,
				DeclarationType.ObjectType,
				DeclarationType.Synonym,
				DeclarationType.Database,
				DeclarationType.BuiltInProcedure,
				DeclarationType.BuiltInFunction
			};
            return base.GetPrioritiesFromList(bitSets);
        }
    }
}
