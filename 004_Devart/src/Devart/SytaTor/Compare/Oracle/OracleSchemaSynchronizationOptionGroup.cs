using System.ComponentModel;
using Devart.Shell;

namespace Devart.SytaTor.Compare.Oracle
{
	/// <summary>
	/// The Oracle schema synchronization's options: errors taken as warnings while the script runs
	/// (ErrorsAsWarnings, patterns of the errors' texts, kept with the group but not saved), and
	/// the recycle bin purged.
	/// </summary>
	[OptionGroup(Name = "OracleSchemaSynchronization")]
	public class OracleSchemaSynchronizationOptionGroup : SchemaSynchronizationOptionGroup
	{
		[Category("Common")]
		[Persistent]
		[DefaultValue(false)]
		public bool TreatErrorsAsWarnings { get; set; }

		public string[] ErrorsAsWarnings { get; set; } = new string[0];

		[Category("Common")]
		[Persistent]
		[DefaultValue(false)]
		public bool PurgeRecycleBin { get; set; }

		public override object GetValue(string optionName)
		{
			return optionName == "ErrorsAsWarnings" ? ErrorsAsWarnings : base.GetValue(optionName);
		}

		public override void SetValue(string optionName, object value)
		{
			if (optionName == "ErrorsAsWarnings")
			{
				ErrorsAsWarnings = (string[])value;
			}
			else
			{
				base.SetValue(optionName, value);
			}
		}

		public override bool IsOptionSupported(string optionName)
		{
			return optionName == "ErrorsAsWarnings" || base.IsOptionSupported(optionName);
		}

		public override object Clone()
		{
			var clone = (OracleSchemaSynchronizationOptionGroup)base.Clone();
			clone.ErrorsAsWarnings = ErrorsAsWarnings;
			return clone;
		}
	}
}
