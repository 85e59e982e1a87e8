/*
 * Setting DataComparison records the comparison's sides and options in ComparisonSettingsStorage
 * and clears CompareOperations and IsMappingChanged, so it must be set before the pages change the
 * comparison. The wizard asks IsPageValid as a page is left, and calls UpdateCompareChanges as it
 * finishes. That call compares the comparison with the record and only ever adds flags to
 * CompareOperations.
 */
using System.Linq;
using System.Windows.Forms;
using Devart.Shell;
using Devart.Shell.Common.OptionGroup;

namespace Devart.SytaTor.Compare.Wizards
{
	/// <summary>
	/// The data comparison wizard's rules: which page may be left, and, as it is finished, what the
	/// comparison has to do again (CompareOperations) given the sides, mapping and options it had
	/// (ComparisonSettingsStorage) when DataComparison was set.
	/// </summary>
	public class DataComparisonWizardController
	{
		private DataComparison dataComparison;

		public DataComparisonWizardController(IIocContainer container)
		{
			Container = container;
			ComparisonSettingsStorage = new ComparisonSettingsStorage();
		}

		public IIocContainer Container { get; }

		public DataComparison DataComparison
		{
			get => dataComparison;
			set
			{
				dataComparison = value;
				// value must not be null, because Save reads its members. Options are cloned where
				// the group allows it; a group that can't be cloned is kept by reference, so
				// HasCompareOptionsChanges then compares it with itself and finds no change.
				ComparisonSettingsStorage.Save(value);
				CompareOperations = CompareOperationType.None;
				IsMappingChanged = false;
			}
		}

		/// <summary>
		/// The owner of the messages (the wizard).
		/// </summary>
		public IWin32Window WizardWindow { get; set; }

		public ComparisonSettingsStorage ComparisonSettingsStorage { get; }

		public CompareOperationType CompareOperations { get; set; }

		public bool IsMappingChanged { get; set; }

		public virtual bool IsPageValid(string pageId)
		{
			if (pageId == DataComparisonWizard.ConnectionsPageId && (DataComparison.SourceProvider == null || DataComparison.TargetProvider == null))
			{
				ServiceManager.Messages.ShowError(WizardWindow, DbErrorsRes.Comparison_SelectDatabases);
				return false;
			}
			// With no result yet there is nothing to check, so the page passes; otherwise at least
			// one object must be included.
			if (pageId == DataComparisonWizard.MappingPageId && DataComparison.Result != null
				&& !DataComparison.Result.ComparisonObjects.Any(o => o.Include))
			{
				ServiceManager.Messages.ShowError(WizardWindow, CompareSR.DataComparisonNoObjects);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Adds to CompareOperations what the changes since DataComparison was set call for.
		/// </summary>
		public virtual void UpdateCompareChanges(DataComparison dataComparison)
		{
			IOptionGroup previous = ComparisonSettingsStorage.Options;
			IOptionGroup current = dataComparison.Options;
			// Providers are compared by reference: a side counts as changed only when a new
			// provider object was set on it.
			if (dataComparison.SourceProvider != ComparisonSettingsStorage.SourceProvider
				|| dataComparison.TargetProvider != ComparisonSettingsStorage.TargetProvider
				|| IsMappingChanged
				|| HasDescribeOptionsChanges(previous, current)
				|| HasMappingOptionsChanges(dataComparison, previous, current))
			{
				CompareOperations |= CompareOperationType.DescribeObjects | CompareOperationType.DataCompare;
			}
			// With no result, the rows must be compared even if nothing changed. For example, if a
			// result exists and only a compare option changed, just DataCompare is added.
			if (dataComparison.Result == null || HasCompareOptionsChanges(previous, current))
			{
				CompareOperations |= CompareOperationType.DataCompare;
			}
		}

		protected virtual bool HasMappingOptionsChanges(DataComparison dataComparison, IOptionGroup options1, IOptionGroup options2)
		{
			return false;
		}

		protected virtual bool HasDescribeOptionsChanges(IOptionGroup options1, IOptionGroup options2)
		{
			return false;
		}

		/// <summary>
		/// Any option changed.
		/// </summary>
		protected virtual bool HasCompareOptionsChanges(IOptionGroup options1, IOptionGroup options2)
		{
			if (options1 == null || options2 == null)
			{
				// Both null gives false; exactly one null gives true.
				return options1 != options2;
			}
			// Only the options of the current group's type are checked.
			return OptionGroupInfo.FromType(options2.GetType()).Options.Any(o => OptionIsChanged<object>(o.Id, options1, options2));
		}

		protected bool OptionIsChanged<T>(string name, IOptionGroup options1, IOptionGroup options2)
		{
			if (options1 == null || options2 == null || !options1.IsOptionSupported(name) || !options2.IsOptionSupported(name))
			{
				// An option that either group doesn't support counts as unchanged.
				return false;
			}
			return !Equals(options1.GetValue<T>(name), options2.GetValue<T>(name));
		}
	}
}
