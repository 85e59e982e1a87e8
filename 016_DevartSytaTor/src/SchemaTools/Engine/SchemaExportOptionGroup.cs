using System.ComponentModel;
using Devart.Shell;
using Devart.Shell.Common.OptionGroup;

namespace Devart.SytaTor
{
	/// <summary>
	/// The DDL options of a provider's schema tools (its container's): the base of the Generate
	/// Script As, schema export and project groups. CreateComparisonOptions gives the options a
	/// script is written with: this group's, by name.
	/// </summary>
	public abstract class SchemaExportOptionGroup : OptionGroupBase
	{
		protected SchemaExportOptionGroup(IIocContainer container)
		{
			Container = container;
			SetDefaults();
		}

		public IIocContainer Container { get; }

		/// <summary>
		/// A table is scripted with its DML triggers.
		/// </summary>
		[Category("Common")]
		[StringResource(typeof(SchemaTools.SchemaExportRes), "DdlOption_IncludeDMLTriggers")]
		[FullDescription(typeof(SchemaTools.SchemaExportRes), "DdlOptionDescription_IncludeDMLTriggers")]
		[DefaultValue(true)]
		[Persistent]
		public virtual bool IncludeDMLTriggers { get; set; }

		public virtual ISchemaComparisonOptions CreateComparisonOptions()
		{
			var options = new SchemaComparisonOptions();
			options.RegisterOptionGroup(this);
			return options;
		}
	}
}
