/*
 * Builds the code-completion contexts for the Oracle SQL dialect on top of the shared
 * CodeContextsFactory. The constructor uses the base helpers AddTypesToContext and
 * RemoveTypesFromContext to change which declaration types apply to several shared context
 * classes. CreateContext then maps each CodeContexts value to a context object. Dialect constructs
 * get Oracle-specific classes, simpler lists get a plain CodeContext built from combined
 * DeclarationType flags, and any value not matched goes to the base factory. Every matched case
 * constructs a new object.
 */
using System;
using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.SqlComplete.Core.ContextDetection;
using Devart.SytaTor.SqlComplete.Core.Contexts;
using Devart.SytaTor.SqlComplete.Core.Features.Common;
using Devart.SytaTor.SqlComplete.Core.Oracle.Contexts;
using Devart.Shell;

namespace Devart.SytaTor.SqlComplete.Core.Oracle.ContextDetection
{
	/// <summary>
	/// Inherits the shared mapping and overrides it only for the values listed in CreateContext, so
	/// any CodeContexts value left out here keeps the base behaviour.
	/// </summary>
	public class OracleCodeContextsFactory : CodeContextsFactory
	{
		/// <summary>
		/// The container goes to the base constructor first, so the base has finished its own setup
		/// before these adjustments run. Arguments joined with | are flag combinations, so one call
		/// covers several declaration types. Null appears where a call supplies nothing for that
		/// position.
		/// </summary>
		public OracleCodeContextsFactory(IIocContainer container)
			: base(container)
		{
			// SelectColumnContext and ExpressionContext both gain Package here, and both calls
			// pass PackageBody in the fourth position.
			AddTypesToContext(typeof(SelectColumnContext), DeclarationType.Package, DeclarationType.UnnamedQuery, DeclarationType.PackageBody, null);
			AddTypesToContext(typeof(ExpressionContext), DeclarationType.Package | DeclarationType.CollectionType | DeclarationType.ObjectType | DeclarationType.Sequence | DeclarationType.CursorTypes | DeclarationType.Column, DeclarationType.None, DeclarationType.PackageBody, null);
			AddTypesToContext(typeof(SynonymCodeContext), DeclarationType.Database, null, null, null);
			AddTypesToContext(typeof(TableColumnContext), DeclarationType.Column, DeclarationType.View, DeclarationType.View, null);
			AddTypesToContext(typeof(ColumnContext), DeclarationType.CteTable, null, null, null);
			AddTypesToContext(typeof(DmlTargetContext), DeclarationType.CteTable, null, null, null);
			// TableSourceContext gains Function here and loses BuiltInTableFunction below, so
			// these two calls together change the types it covers.
			AddTypesToContext(typeof(TableSourceContext), DeclarationType.Function, null, null, null);

			// Removals come after the additions, so both kinds of change apply to the same
			// classes. SelectColumnContext gets package types above and loses Cursor and
			// BuiltInTableFunction here.
			RemoveTypesFromContext(typeof(SelectColumnContext), DeclarationType.Cursor | DeclarationType.BuiltInTableFunction, null, null);
			RemoveTypesFromContext(typeof(TableSourceContext), DeclarationType.BuiltInTableFunction, null, null);
            RemoveTypesFromContext(typeof(JoinConditionContext), DeclarationType.Sequence, null, null);
			// The order-by contexts drop SelectListAlias in both the second and the last position,
			// and OrderByWindowContext gets the same change.
			RemoveTypesFromContext(typeof(OrderByContext), DeclarationType.SelectListAlias, null, DeclarationType.SelectListAlias);
			RemoveTypesFromContext(typeof(OrderByWindowContext), DeclarationType.SelectListAlias, null, DeclarationType.SelectListAlias);
		}

		/// <summary>
		/// languageName is accepted but is not forwarded: the default branch calls
		/// base.CreateContext with contextType alone. Each branch passes contextType to the context
		/// it builds, except the None branch.
		/// </summary>
		public override ICodeContext CreateContext(CodeContexts contextType, string languageName = null)
		{
			ICodeContext context;
			switch (contextType)
			{
				case CodeContexts.TriggerEvent:
					context = new OracleTriggerOwnerContext(contextType);
					break;
				// Unlike TriggerEvent above, compound triggers use a plain CodeContext limited to
				// Database and ObjectType instead of the trigger-owner class.
				case CodeContexts.CompoundTriggerEvent:
					context = new CodeContext(contextType, DeclarationType.Database | DeclarationType.ObjectType);
					break;
				case CodeContexts.Template:
					context = new OracleTemplateContext(contextType);
					break;
				case CodeContexts.Literal:
					context = new OracleLiteralContext(contextType);
					break;
				case CodeContexts.StringLiteral:
					context = new OracleStringLiteralContext(contextType);
					break;
				// Merge and Insert reuse the shared DML target classes but add MaterializedView.
				// Insert uses the Insert-specific subclass.
				case CodeContexts.Merge:
					context = new DmlTargetContext(contextType, DeclarationType.MaterializedView);
					break;
				case CodeContexts.Insert:
					context = new InsertDmlTargetContext(contextType, DeclarationType.MaterializedView);
					break;
				// Function is added with AddType after construction. ColumnAliasContext below
				// builds the same OracleUsingContext without this call, so the two contexts differ
				// only by Function.
				case CodeContexts.Using:
					context = new OracleUsingContext(contextType);
					context.AddType(DeclarationType.Function);
					break;
				case CodeContexts.ColumnAliasContext:
					context = new OracleUsingContext(contextType);
					break;
				case CodeContexts.Labels:
					context = new CodeContext(contextType, DeclarationType.Label);
					break;
				case CodeContexts.LabelsOrTypeMappingLabels:
					context = new CodeContext(contextType, DeclarationType.Label | DeclarationType.MappedLabel);
					break;
				case CodeContexts.ReturnOrLeave:
					context = new OracleReturnContext(contextType);
					break;
				case CodeContexts.DataType:
					context = new OracleDataTypeContext(contextType);
					break;
				// Parameter modifiers use the limited variant of the Oracle data type context, not
				// the full OracleDataTypeContext used for DataType.
				case CodeContexts.ParameterModifiers:
					context = new OracleDataTypeLimitedContext(contextType);
					break;
				case CodeContexts.Subtype:
					context = new CodeContext(contextType, DeclarationType.CollectionType | DeclarationType.ObjectType | DeclarationType.Database);
					break;
				case CodeContexts.Encoding:
					context = new CodeContext(contextType, DeclarationType.Cluster | DeclarationType.Database);
					break;
				case CodeContexts.ExplainPlanTable:
					context = new OracleExplainPlanTableContext(contextType);
					break;
				case CodeContexts.LinkOnDatabase:
					context = new CodeContext(contextType, DeclarationType.DatabaseLink | DeclarationType.Database);
					break;
				case CodeContexts.RefreshMv:
					context = new CodeContext(contextType, DeclarationType.MaterializedView | DeclarationType.Database);
					break;
				case CodeContexts.SequenceMember:
					context = new CodeContext(contextType, DeclarationType.Sequence | DeclarationType.Database);
					break;
				case CodeContexts.DeclaredAggregateName:
					context = new OracleStoredRoutineContext(contextType);
					break;
				case CodeContexts.CharacterSet:
					context = new CodeContext(contextType, DeclarationType.Charset);
					break;
				case CodeContexts.Goto:
					context = new OracleGotoContext(contextType);
					break;
				case CodeContexts.ReturningIntoCursors:
					context = new OracleCursorReturnTypeContext(contextType);
					break;
				// RaiseException accepts exceptions and packages and passes Database as a separate
				// second argument. RaiseApplicationError below takes Exception alone.
				case CodeContexts.RaiseException:
					context = new CodeContext(contextType, DeclarationType.Exception | DeclarationType.Package, DeclarationType.Database);
					break;
				case CodeContexts.RaiseApplicationError:
					context = new CodeContext(contextType, DeclarationType.Exception);
					break;
				case CodeContexts.AlterTable:
					context = new CodeContext(contextType, DeclarationType.Table | DeclarationType.Database);
					break;
				case CodeContexts.AlterView:
					context = new OracleAlterViewContext(contextType);
					break;
				case CodeContexts.Description:
					context = new CodeContext(contextType, DeclarationType.Table | DeclarationType.View | DeclarationType.Sequence | DeclarationType.Procedure |
						DeclarationType.Function | DeclarationType.Package | DeclarationType.MaterializedView |
						DeclarationType.UserDataTypes | DeclarationType.Synonym | DeclarationType.Database);
					break;
				case CodeContexts.AnydataCast:
					context = new CodeContext(
						contextType,
						DeclarationType.ObjectType | DeclarationType.CollectionType | DeclarationType.Synonym | DeclarationType.Database);
					break;
				case CodeContexts.TriggerActionClause:
					context = new CodeContext(contextType, DeclarationType.Package | DeclarationType.Database);
					break;
				case CodeContexts.Directory:
					context = new OracleDirectoryContext(contextType);
					break;
				// Both associate-statistics values share OracleStatisticsContext. They differ only
				// in the DeclarationType passed: Function here, Procedure for index methods.
				case CodeContexts.FunctionsForAssociateStatistics:
					context = new OracleStatisticsContext(contextType, DeclarationType.Function);
					break;
				case CodeContexts.IndexMethodsForAssociateStatistics:
					context = new OracleStatisticsContext(contextType, DeclarationType.Procedure);
					break;
				case CodeContexts.FunctionDatatype:
					context = new OracleFunctionContext(contextType);
					break;
				case CodeContexts.ObjectTypeMember:
					context = new OracleObjectTypeMemberContext(contextType);
					break;
				case CodeContexts.NewContext:
					context = new OracleConstructorContext(contextType);
					break;
				case CodeContexts.AlterView2:
					context = new OracleAlterViewAsContext(contextType);
					break;
				// This three-argument form puts Column first, Table, View and Database second, and
				// Table and View third. The last group is the second one minus Database. ValidTime
				// below follows the same pattern with Period and Table.
				case CodeContexts.Replica:
					context = new CodeContext(
						contextType,
						DeclarationType.Column,
						DeclarationType.Table | DeclarationType.View | DeclarationType.Database,
						DeclarationType.Table | DeclarationType.View
					);
					break;
				// LockTable lists many object kinds in its first argument and repeats Database on
				// its own as the second argument.
				case CodeContexts.LockTable:
					context = new CodeContext(
						contextType,
						DeclarationType.Database | DeclarationType.Table | DeclarationType.View
						| DeclarationType.MaterializedView | DeclarationType.Type | DeclarationType.Procedure
						| DeclarationType.Function | DeclarationType.Package | DeclarationType.Synonym,
						DeclarationType.Database);
					break;
				case CodeContexts.ValidTime:
					context = new CodeContext(
						contextType,
						DeclarationType.Period,
						DeclarationType.Table | DeclarationType.Database,
						DeclarationType.Table);
					break;
				case CodeContexts.DistinguishDatabaseContext:
					context = new CodeContext(
						contextType,
						DeclarationType.Table | DeclarationType.View | DeclarationType.MaterializedView 
						| DeclarationType.Sequence | DeclarationType.Synonym,
						DeclarationType.Database);
					break;
				case CodeContexts.SynonymMemberContext:
					context = new OracleSynonymColumnContext(contextType);
					break;
				case CodeContexts.PackageObjectContext:
					context = new OraclePackageMemberContext(contextType);
					break;
				case CodeContexts.PackageBodyObjectContext:
					context = new OraclePackageBodyContext(contextType);
					break;
				case CodeContexts.TableSourceContext:
					context = new OracleTableSourceContext(contextType);
					break;
				case CodeContexts.Column:
					context = new OracleColumnContext(contextType);
					break;
				case CodeContexts.Expression:
					context = new OracleExpressionContext(contextType);
					break;
				// None is the only case that builds its context without passing contextType.
				case CodeContexts.None:
					context = new OracleEmptyContext();
					break;
				// OracleGrant and OracleRevoke share one case, so both produce an
				// OracleGrantContext carrying their own contextType value.
				case CodeContexts.OracleGrant:
				case CodeContexts.OracleRevoke:
					context = new OracleGrantContext(contextType);
					break;
				// Any value not handled above is delegated to the base factory, so new shared
				// contexts need no entry here unless Oracle behaviour differs.
				default:
					context = base.CreateContext(contextType);
					break;
			}

			// Every branch, including default, assigns context, so the local is always set before
			// it is returned.
			return context;
		}
	}
}
