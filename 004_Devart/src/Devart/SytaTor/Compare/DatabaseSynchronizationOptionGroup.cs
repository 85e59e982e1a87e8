using System.ComponentModel;
using Devart.Shell;
using Devart.Shell.Common.OptionGroup;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// The options of a synchronization: what is made of the script (SynchronizeType, the file it
	/// is written to) and how it names the objects; the subclasses add their own. The comparison's
	/// options ride along (ComparisonOptions): a name this group has not is read and set there.
	/// </summary>
	public abstract class DatabaseSynchronizationOptionGroup : OptionGroupBase
	{
		protected DatabaseSynchronizationOptionGroup()
		{
			SetDefaults();
		}

		public IOptionGroup ComparisonOptions { get; set; }

		public IOptionGroup SynchronizationOptions => this;

		[Persistent]
		[DefaultValue(SynchronizeType.Script)]
		public SynchronizeType SynchronizeType { get; set; }

		[Persistent]
		[DefaultValue("")]
		public string SynchronizationFileName { get; set; }

		[Category("Common")]
		[Persistent]
		[DefaultValue(true)]
		public bool UseSchemaNamePrefix { get; set; }

		[Category("Common")]
		[Persistent]
		[DefaultValue(false)]
		public bool ExcludeComments { get; set; }

		[Category("Common")]
		[Persistent]
		[DefaultValue(false)]
		public bool RestoreSessionParameters { get; set; }

		public override object GetValue(string optionName)
		{
			return base.IsOptionSupported(optionName) || ComparisonOptions == null ? base.GetValue(optionName) : ComparisonOptions.GetValue(optionName);
		}

		public override void SetValue(string optionName, object value)
		{
			if (base.IsOptionSupported(optionName) || ComparisonOptions == null)
			{
				base.SetValue(optionName, value);
			}
			else
			{
				ComparisonOptions.SetValue(optionName, value);
			}
		}

		public override bool IsOptionSupported(string optionName)
		{
			return base.IsOptionSupported(optionName) || ComparisonOptions != null && ComparisonOptions.IsOptionSupported(optionName);
		}

		public override object Clone()
		{
			var clone = (DatabaseSynchronizationOptionGroup)base.Clone();
			clone.ComparisonOptions = ComparisonOptions;
			return clone;
		}
	}
}
