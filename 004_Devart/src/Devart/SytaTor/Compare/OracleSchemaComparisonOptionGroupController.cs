/*
 * Controls the Oracle schema comparison options. IgnorePermissions and IsCompareWrappedVsUnwrapped
 * are always visible, and SchemaMapping and IgnoreObjectNamesInDefinitions are always hidden.
 * IsCompareWrappedVsUnwrapped is forced off whenever it cannot be used: it is disabled, defaults
 * to false and reads as false. That happens when the SchemaCompareWrapUnwrapObjects feature is
 * unavailable, or when both sides of the comparison are snapshots. The feature flag is read once,
 * when the controller is built.
 */
using System;
using Devart.Shell;
using Devart.Shell.Common;
using Devart.Shell.Controls;
using Devart.Windows.Forms;
using Devart.SytaTor;
using Devart.SytaTor.Oracle;
using Devart.SytaTor.Compare.Oracle;
using Devart.SytaTor.Compare.Oracle.Data.Synchronization;

namespace Devart.SytaTor.Compare
{
	internal sealed class OracleSchemaComparisonOptionGroupController : SchemaComparisonOptionGroupController
	{
		private bool supportsWrapUnwrapCompare;

		public OracleSchemaComparisonOptionGroupController()
		{
			// Read once per controller instance, so a later change in feature availability is not
			// seen here.
			supportsWrapUnwrapCompare = ServiceManager.Features.IsAvailable("SchemaCompareWrapUnwrapObjects");
		}

		public override bool IsEnabled(object context, IOptionGroup group, string name)
		{
			if (name == "IsCompareWrappedVsUnwrapped" && !CanCompareWrappedVsUnwrapped(context))
				return false;
			else
				return base.IsEnabled(context, group, name);
		}

		public override bool IsVisible(object context, IOptionGroup group, string name)
		{
			if (name == "IgnorePermissions" || name == "IsCompareWrappedVsUnwrapped")
				return true;
			else if (name == "SchemaMapping" || name == "IgnoreObjectNamesInDefinitions")
				return false;
			else
				return base.IsVisible(context, group, name);
		}

		public override object GetDefaultValue(object context, IOptionGroup group, string name)
		{
			if (name == "IsCompareWrappedVsUnwrapped" && !CanCompareWrappedVsUnwrapped(context))
				return false;
			else
				return base.GetDefaultValue(context, group, name);
		}

		public override object GetValue(object context, IOptionGroup group, string name)
		{
			if (name == "IsCompareWrappedVsUnwrapped" && !CanCompareWrappedVsUnwrapped(context))
				return false;
			else
				return base.GetValue(context, group, name);
		}

		private bool CanCompareWrappedVsUnwrapped(object context)
		{
			if (!supportsWrapUnwrapCompare)
				return false;

			// A context that is not an ISchemaComparison, including null, leaves the option
			// available.
			var routine = context as ISchemaComparison;
			if (routine == null)
				return true;

			// if both Source and Target are snapshots, then this feature is not available
			if (routine.SourceProvider != null && routine.TargetProvider != null && routine.SourceProvider.Type == StorageTypes.Snapshot && routine.TargetProvider.Type == StorageTypes.Snapshot)
				return false;

			return true;
		}
	}
}
