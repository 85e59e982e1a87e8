/*
 * Shows a provider's execution-warning rules as a checked list. LoadToControls reads the
 * definitions from the current options and shows each name with its switch; ApplyChanges writes
 * the check marks back into those same definitions and saves them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Devart.Shell;

namespace Devart.SytaTor.ExecutionListener.ExecutionWarnings
{
	/// <summary>
	/// The Execution Warnings page of a provider: its rules, each with its switch.
	/// </summary>
	public class ExecutionWarningsOptionPage : BaseOptionsControl
	{
		private readonly Guid providerId;
		/// <summary>
		/// With CheckOnClick a single click toggles a rule's check mark.
		/// </summary>
		private readonly CheckedListBox rules = new CheckedListBox { Name = "rules", Dock = DockStyle.Fill, CheckOnClick = true };
		private IList<RuleDefinition> definitions;

		public ExecutionWarningsOptionPage(Guid providerId)
		{
			this.providerId = providerId;
			Controls.Add(rules);
		}

		public override void LoadToControls()
		{
			definitions = ExecutionWarningsOptions.Current.GetDefinitions(providerId);
			rules.Items.Clear();
			foreach (RuleDefinition definition in definitions)
			{
				rules.Items.Add(definition.DisplayName, definition.Enabled);
			}
		}

		public override void ApplyChanges()
		{
			// Item i is definitions[i] because the list was filled in that order, so ApplyChanges
			// needs LoadToControls to have run first.
			for (int i = 0; i < definitions.Count; i++)
			{
				definitions[i].Enabled = rules.GetItemChecked(i);
			}
			ExecutionWarningsOptions.Current.Save(definitions);
		}
	}
}
