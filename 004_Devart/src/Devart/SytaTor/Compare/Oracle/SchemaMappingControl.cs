/*
 * Lets the user view and edit how source schemas map to target schemas for an Oracle comparison,
 * through an inner mapping grid, a filter box, a hide-system-schemas checkbox and Refresh/Reset
 * buttons. LoadMapping supplies a mapping and an option group. Grid edits raise mappingChanged,
 * mark pending changes and re-sync the buttons through UpdateControls. RefreshMapping accepts
 * edits, disables the buttons, asks the mapping to describe its schemas again, then raises
 * refreshRequested. The checkbox value is stored in the option group and read back on each
 * UpdateControls call.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Devart.SytaTor;
using Devart.SytaTor.Compare;
using Devart.SytaTor.Compare.Wizards;
using Devart.SytaTor.Oracle;
using Devart.Shell;
using Devart.Shell.Controls;
using Devart.Windows.Forms.Data;

namespace Devart.SytaTor.Compare.Oracle;

internal partial class SchemaMappingControl : ScalableControl
{
	/// <summary>
	/// Kept here and also handed to the grid, so both refer to the same list instance.
	/// </summary>
	private IList<string> excludeList;

	private IOptionGroup optionGroup;

	private EventHandler mappingChanged;

	private EventHandler refreshRequested;

	/// <summary>
	/// Set by any grid edit and cleared in this class only by RestoreDefaultMapping; it decides
	/// whether Reset is enabled.
	/// </summary>
	private bool hasPendingChanges;

	/// <summary>
	/// Adds a handler without a lock. It combines the handler with a snapshot of the field and
	/// stores the result only if the field still holds that snapshot. If another thread changed it
	/// meanwhile, it retries with the newer value, so no concurrent subscription is lost.
	/// </summary>
	public void SubscribeMappingChanged(EventHandler e)
	{
		object obj = this.mappingChanged;
		object obj2;
		do
		{
			obj2 = obj;
			EventHandler value = (EventHandler)global::System.Delegate.Combine((global::System.Delegate)obj2, (global::System.Delegate)(object)e);
			obj = global::System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.mappingChanged, value, (EventHandler)obj2);
		}
		while (obj != obj2);
	}

	/// <summary>
	/// Uses the same retry loop as subscribing, but removes the handler. Removing a handler that
	/// was never added leaves the list unchanged.
	/// </summary>
	public void UnsubscribeMappingChanged(EventHandler e)
	{
		object obj = this.mappingChanged;
		object obj2;
		do
		{
			obj2 = obj;
			EventHandler value = (EventHandler)global::System.Delegate.Remove((global::System.Delegate)obj2, (global::System.Delegate)(object)e);
			obj = global::System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.mappingChanged, value, (EventHandler)obj2);
		}
		while (obj != obj2);
	}

	public void SubscribeRefreshRequested(EventHandler e)
	{
		object obj = this.refreshRequested;
		object obj2;
		do
		{
			obj2 = obj;
			EventHandler value = (EventHandler)global::System.Delegate.Combine((global::System.Delegate)obj2, (global::System.Delegate)(object)e);
			obj = global::System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.refreshRequested, value, (EventHandler)obj2);
		}
		while (obj != obj2);
	}

	public void UnsubscribeRefreshRequested(EventHandler e)
	{
		object obj = this.refreshRequested;
		object obj2;
		do
		{
			obj2 = obj;
			EventHandler value = (EventHandler)global::System.Delegate.Remove((global::System.Delegate)obj2, (global::System.Delegate)(object)e);
			obj = global::System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.refreshRequested, value, (EventHandler)obj2);
		}
		while (obj != obj2);
	}

	/// <summary>
	/// No mapping exists yet, so UpdateControls disables Refresh and the grid keeps the prompt to
	/// specify connections.
	/// </summary>
	internal SchemaMappingControl()
	{
		this.InitializeComponent();
		this.ApplyLocalizedText();
		this.mappingOwnersControl.HideCaption();
		this.mappingOwnersControl.DisplayEmptyGridMessage = OracleCompareSR.SpecifyConnectionsToGetSchemas;
		this.UpdateControls();
		this.filterControl.UpdateFilter();
		this.mappingOwnersControl.AllowRefreshCircle = true;
	}

	public bool HasPendingChanges()
	{
		return this.hasPendingChanges;
	}

	private void SetHasPendingChanges(bool e)
	{
		this.hasPendingChanges = e;
	}

	internal IList<string> GetExcludeList()
	{
		return this.excludeList;
	}

	internal void SetExcludeList(IList<string> e)
	{
		this.excludeList = e;
		this.mappingOwnersControl.ExcludeList = this.excludeList;
	}

	/// <summary>
	/// With no option group, reads return false and writes are dropped, so the setting cannot
	/// persist until LoadMapping supplies a group. The stored value is unboxed, so it must be a
	/// bool.
	/// </summary>
	private bool HideSystemSchemas
	{
		get
		{
			if (this.optionGroup == null)
			{
				return false;
			}
			return (bool)this.optionGroup.GetValue("HideSystemSchemas");
		}
		set
		{
			if (this.optionGroup == null)
			{
				return;
			}
			this.optionGroup.SetValue("HideSystemSchemas", value);
		}
	}

	/// <summary>
	/// Clears the empty-grid message so no stale prompt shows during loading. Both buttons stay
	/// disabled until UpdateControls runs again.
	/// </summary>
	internal void BeginRefresh2()
	{
		this.mappingOwnersControl.DisplayEmptyGridMessage = null;
		this.btRefresh.Enabled = (this.btReset.Enabled = false);
		this.mappingOwnersControl.BeginRefresh();
	}

	internal void ClearMapping()
	{
		this.mappingOwnersControl.Clear();
		this.mappingOwnersControl.DisplayEmptyGridMessage = null;
		this.btRefresh.Enabled = (this.btReset.Enabled = false);
		this.filterControl.UpdateFilter();
	}

	internal void AcceptChanges2()
	{
		this.mappingOwnersControl.AcceptChanges();
	}

	/// <summary>
	/// Unchecks the box only when owners exist but none are shown, e.g. 5 in total and 0 displayed.
	/// </summary>
	internal void ResetHideSystemSchemasIfEmpty()
	{
		if (!this.AllOwnersFilteredOut() || !this.chkHideSystemSchemas.Checked)
		{
			return;
		}
		this.chkHideSystemSchemas.Checked = false;
	}

	internal void SetTargetToSource()
	{
		this.mappingOwnersControl.SetTargetToSourceDirection();
	}

	/// <summary>
	/// Does nothing without a mapping. Otherwise it reverts to defaults and clears the pending
	/// flag, so Reset becomes disabled.
	/// </summary>
	protected void RestoreDefaultMapping()
	{
		if (this.mappingOwnersControl.SchemaMapping == null)
		{
			return;
		}
		this.mappingOwnersControl.RestoreDefaults();
		this.SetHasPendingChanges(false);
		this.UpdateControls();
	}

	protected override void Dispose(bool e)
	{
		base.Dispose(e);
	}

	/// <summary>
	/// The option group is assigned before UpdateControls so the checkbox reads the new group's
	/// setting.
	/// </summary>
	internal void LoadMapping(ISchemaMapping e, IOptionGroup p)
	{
		this.mappingOwnersControl.SchemaMapping = e;
		this.optionGroup = p;
		this.mappingOwnersControl.LoadToControls();
		this.UpdateControls();
		this.filterControl.UpdateFilter();
	}

	/// <summary>
	/// Returns early, without raising refreshRequested, if a typed mapping lacks its comparison or
	/// either provider. A null mapping skips describing but still raises the event. Edits are
	/// accepted before the describe call.
	/// </summary>
	public void RefreshMapping()
	{
		if (this.mappingOwnersControl.SchemaMapping != null)
		{
			SchemaMapping<SchemaComparisonObject> schemaMapping = this.mappingOwnersControl.SchemaMapping as SchemaMapping<SchemaComparisonObject>;
			if (schemaMapping != null && ((schemaMapping.DatabaseComparison == null || schemaMapping.DatabaseComparison.SourceProvider == null) || schemaMapping.DatabaseComparison.TargetProvider == null))
			{
				return;
			}
			this.mappingOwnersControl.AcceptChanges();
			this.BeginRefresh2();
			this.mappingOwnersControl.SchemaMapping.DescribeSchemas(true, true);
		}
		this.refreshRequested?.Invoke(this, EventArgs.Empty);
	}

	/// <summary>
	/// With no owners, the filter box is disabled and the text is not applied. A null argument
	/// stops after that toggle. Otherwise the counts go back to the filter box, e.g. 3 shown of 12.
	/// </summary>
	private void ApplyFilter(ApplyFilterEventArgs e)
	{
		if (this.mappingOwnersControl.TotalOwnersCount > 0)
		{
			this.filterControl.Enabled = true;
			this.mappingOwnersControl.FindFilterText = e?.FilterValue;
		}
		else
		{
			this.filterControl.Enabled = false;
		}
		if (e == null)
		{
			return;
		}
		e.FilteredCount = this.mappingOwnersControl.DisplayedOwnersCount;
		e.TotalCount = this.mappingOwnersControl.TotalOwnersCount;
	}

	private bool AllOwnersFilteredOut()
	{
		return this.mappingOwnersControl.DisplayedOwnersCount == 0 && this.mappingOwnersControl.TotalOwnersCount > 0;
	}

	private void UpdateControls()
	{
		this.chkHideSystemSchemas.Enabled = this.mappingOwnersControl.HasMappedOwners;
		this.btReset.Enabled = this.HasPendingChanges();
		if (this.mappingOwnersControl.SchemaMapping != null)
		{
			this.btRefresh.Enabled = true;
			ISchemaMapping schemaMapping = this.mappingOwnersControl.SchemaMapping;
			// The message appears only when both the source and target lists are empty. If either
			// has items, it is null.
			this.mappingOwnersControl.DisplayEmptyGridMessage = ((schemaMapping.MappingData.SourceSchemas.Count == 0 && schemaMapping.MappingData.TargetSchemas.Count == 0) ? OracleCompareSR.NoSchemasToDisplay : null);
			this.chkHideSystemSchemas.Checked = this.HideSystemSchemas;
		}
		else
		{
			this.btRefresh.Enabled = false;
		}
	}

	/// <summary>
	/// Listeners are notified before the pending flag is set and the buttons are updated.
	/// </summary>
	private void mappingOwnersControl_ItemChanged(object sender, EventArgs e)
	{
		this.mappingChanged?.Invoke(this, e);
		this.SetHasPendingChanges(true);
		this.UpdateControls();
	}

	private void btRefresh_Click(object sender, EventArgs e)
	{
		this.RefreshMapping();
	}

	private void btReset_Click(object sender, EventArgs e)
	{
		this.RestoreDefaultMapping();
	}

	private void filterControl_ApplyFilter(object sender, ApplyFilterEventArgs e)
	{
		this.ApplyFilter(e);
	}

	private void chkHideSystemSchemas_CheckedChanged(object sender, EventArgs e)
	{
		this.HideSystemSchemas = this.chkHideSystemSchemas.Checked;
		this.filterControl.UpdateFilter();
		// The value is read back from the option group, so without a group the grid always
		// receives false.
		this.mappingOwnersControl.HideSystemSchemas = this.HideSystemSchemas;
	}
}
