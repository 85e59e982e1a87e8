using System.ComponentModel;
using Devart.Shell;
using Devart.Shell.Common.OptionGroup;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// The options a schema and a data comparison share: whether the mapping lists the system
	/// schemas, and the comparison's schema mapping (SchemaMapping, held but not saved).
	/// </summary>
	public abstract class ComparisonOptionGroup : OptionGroupBase
	{
		protected ComparisonOptionGroup()
		{
			SetDefaults();
		}

		[Persistent]
		[DefaultValue(true)]
		public bool HideSystemSchemas { get; set; }

		public ISchemaMapping SchemaMapping { get; set; }

		public override object GetValue(string optionName)
		{
			return optionName == "SchemaMapping" ? SchemaMapping : base.GetValue(optionName);
		}

		public override void SetValue(string optionName, object value)
		{
			if (optionName == "SchemaMapping")
			{
				SchemaMapping = (ISchemaMapping)value;
			}
			else
			{
				base.SetValue(optionName, value);
			}
		}

		public override bool IsOptionSupported(string optionName)
		{
			return optionName == "SchemaMapping" || base.IsOptionSupported(optionName);
		}

		public override object Clone()
		{
			var clone = (ComparisonOptionGroup)base.Clone();
			clone.SchemaMapping = SchemaMapping;
			return clone;
		}
	}
}
